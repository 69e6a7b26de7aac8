using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Kind = ObjectPool.ObjectType;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Opens a scene as the program starts one: black, not playing, not signed in; then runs its frames.
    static void Open(string scene, int frames = 30)
    {
        // Registering again only overwrites the builders, so every test can call it.
        Scenes.Register();
        Blacker.isBlack = true;
        // The chained assignment sets all four to false; sign-in is refused until a test sets
        // acceptSignIn.
        Blacker.isChanging = Move.isPlaying = Social.acceptSignIn = Social.localUser.authenticated = false;
        // LoadScene destroys every object left from the previous test before building this scene.
        SceneManager.LoadScene(scene);
        Engine.RunFrames(frames);
    }

    /// <summary>
    /// Reads the Blacker's Image: 1 is fully black, 0 or below is clear.
    /// </summary>
    static float Alpha => Blacker.Instance.GetComponent<Image>().color.a;

    static string Output(string button)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Scenes.Press(button);
        Console.SetOut(console);
        return output.ToString();
    }

    /// <summary>
    /// Builds an active object with one T at (x, y, 5); with a parent, SetParent keeps that world
    /// position, so the local position becomes the offset from the parent.
    /// </summary>
    static GameObject At<T>(float x, float y, Transform parent = null) where T : Component, new()
    {
        GameObject obj = new GameObject();
        obj.AddComponent<T>();
        obj.transform.position = new Vector3(x, y, 5);
        if (parent != null) obj.transform.SetParent(parent);
        return obj;
    }

    /// <summary>
    /// The prefab is made inactive so the frame loop and FindObjectsOfType skip it; Spawn activates
    /// each copy anyway. The new pool gets a five-slot array with the prefab at the type's index.
    /// </summary>
    static void Pool(Kind type, GameObject prefab)
    {
        prefab.SetActive(false);
        new GameObject().AddComponent<ObjectPool>().prefabs = new GameObject[5];
        ObjectPool.Instance.prefabs[(int)type] = prefab;
    }

    [Fact]
    public void EachSceneFadesInInAboutAFifthOfASecondAndRefusesAFadeWhileBlack()
    {
        // At 60 frames a second, 6 frames after the load the fade-in is part way done.
        Open("OptionsMenu", 6);
        Assert.InRange(Alpha, 0.1f, 0.9f);
        // A Back press during the fade prints a refusal instead of leaving the scene.
        Assert.Contains("already black", Output("Back"));
        // Eight more frames, 14 in all, finish the fade in the same scene.
        Engine.RunFrames(8);
        Assert.True(Alpha <= 0 && !Blacker.isBlack && SceneManager.activeScene == "OptionsMenu");
    }

    [Fact]
    public void ChangingSceneFadesOutOnceClearsTheWallAndKeepsPlayOutsideTheMainMenu()
    {
        Open("MainMenu");
        Wall.collided = Move.isPlaying = true;
        // Options starts a fade-out; a second press while it runs prints a wait message instead.
        Scenes.Press("Options");
        Assert.Contains("You must wait", Output("Restart"));
        // After 6 frames the old scene is still up; 8 more, 14 in all, and the load has happened.
        Engine.RunFrames(6);
        Assert.Equal("MainMenu", SceneManager.activeScene);
        Engine.RunFrames(8);
        Assert.Equal("OptionsMenu", SceneManager.activeScene);
        // The load clears Wall.collided but leaves isPlaying set.
        Assert.True(!Wall.collided && Move.isPlaying);
    }

    [Fact]
    public void BecomeBlackWithoutASceneFlashesBlackAndBack()
    {
        Open("Game");
        // Fades to black and back with no scene load: 13 frames reach black, 14 more clear it.
        Blacker.Instance.StartCoroutine(Blacker.BecomeBlack(true));
        Engine.RunFrames(13);
        Assert.True(Blacker.isBlack && Alpha > 0.9f);
        Engine.RunFrames(14);
        Assert.True(!Blacker.isBlack && Alpha <= 0);
    }

    [Fact]
    public void PlayLiftsTheCameraIntoTheGame()
    {
        Open("MainMenu");
        Scenes.Press("Play");
        // The lift takes between 30 and 45 frames: play is still off at 30, and by 45 the camera
        // sits at y 10.
        Engine.RunFrames(30);
        Assert.False(Move.isPlaying);
        Engine.RunFrames(15);
        Assert.Equal(10f, Camera.main.transform.position.y, 4);
        Assert.True(Move.isPlaying && ButtonListeners.Instance.ScoreTextObj.activeSelf);
        Assert.True(ButtonListeners.Instance.MainMenuObj.transform.position.y < -1000);
    }

    [Fact]
    public void ArrowsStepTheDifficultyWithinItsRangeAndSaveEachStep()
    {
        // PersistentData fields are statics read once, so the start value is set directly rather
        // than through PlayerPrefs.
        PersistentData.difficulty = 1;
        Open("OptionsMenu");
        // From 1, the first press reaches 2 (HARD) and the second stays there; three left presses
        // go 2, 1, 0 and then stay at 0 (EASY), so both ends clamp and each step is saved.
        Scenes.Press("RightArrow");
        Scenes.Press("RightArrow");
        Assert.Equal("HARD", Difficulty.Instance.DifficultyText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("difficulty", -1));
        for (int i = 0; i < 3; i++) Scenes.Press("LeftArrow");
        Assert.Equal("EASY", Difficulty.Instance.DifficultyText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("difficulty", -1));
    }

    [Theory]
    [InlineData("OptionsMenu", "Back", "MainMenu", false)]
    [InlineData("Game", "Home", "MainMenu", false)]
    [InlineData("Game", "Restart", "Game", true)]
    public void BackHomeAndRestartFadeIntoTheirScene(string from, string button, string to, bool playing)
    {
        Open(from);
        // Open turns play off, so it is turned on here to show that only the MainMenu target turns
        // it off.
        Move.isPlaying = true;
        Scenes.Press(button);
        Engine.RunFrames(30);
        Assert.Equal(to, SceneManager.activeScene);
        Assert.Equal(playing, Move.isPlaying);
    }

    [Fact]
    public void TheProgramReadsTheSavedDifficultyBackAndPowerOffEndsIt()
    {
        // A fresh temporary folder gives the runs their own PlayerPrefs.txt, shared by the two
        // runs but by no one else.
        string folder = Directory.CreateTempSubdirectory().FullName;
        // Status lines: first[0] at start, first[1] after Options (NORMAL), first[2] after
        // RightArrow (HARD), then one after Back; PowerOff quits, so Play is never read and the
        // last line is the main menu.
        string[] first = Run(folder, "Options\nRightArrow\nBack\nPowerOff\nPlay\n");
        Assert.EndsWith("difficulty NORMAL", first[1]);
        Assert.EndsWith("difficulty HARD", first[2]);
        Assert.StartsWith("MainMenu: camera y 0,", first.Last());
        // The second run in the same folder opens Options and reads HARD back from the file.
        Assert.EndsWith("difficulty HARD", Run(folder, "Options\n").Last());
    }

    static string[] Run(string folder, string input)
    {
        // Runs the built Game.dll beside the test assembly through dotnet, in the given working
        // folder.
        Process program = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
            { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true });
        program.StandardInput.Write(input);
        // Closing input makes ReadLine return null, which ends the program's loop.
        program.StandardInput.Close();
        // Only status lines are kept, because they are the ones that contain "camera y".
        return program.StandardOutput.ReadToEnd().Split('\n').Where(line => line.Contains("camera y")).ToArray();
    }

    // Not signed in, a button starts sign-in, whose failure shows the message for three seconds.
    [Theory]
    [InlineData("Leaderboards")]
    [InlineData("Achievements")]
    public void SocialButtonsSignInFirstThenShowThePlatform(string button)
    {
        Open("MainMenu", 200);
        // The whole output must start with "Not Success" and hold no colon, so no platform list
        // was printed.
        Assert.Matches("^Not Success[^:]*$", Output(button));
        // 175 frames is under the popup's 3 seconds (180 frames), so the panel is still up; 10
        // more, 185 in all, pass that time.
        Engine.RunFrames(175);
        Assert.StartsWith("YOU NEED TO BE CONNECTED", MessagePopup.Instance.MessageText.text);
        Assert.True(MessagePopup.Instance.PanelObj.activeSelf);
        Engine.RunFrames(10);
        Assert.False(MessagePopup.Instance.PanelObj.activeSelf);
        Social.acceptSignIn = true;
        Assert.DoesNotContain(":", Output(button));
        Assert.StartsWith(button + ":", Output(button));
    }

    [Fact]
    public void SigningInPostsTheLocalBestsThatBeatTheLeaderboardsOnceARun()
    {
        Open("MainMenu");
        // Social.scores is static and kept between tests, so it is emptied before the normal board
        // is set to 5.
        Social.scores.Clear();
        Social.scores[GooglePlay.leaderboardMaxScoreNormalID] = 5;
        PersistentData.maxScoreEasy = 4;
        PersistentData.maxScoreNormal = 30;
        PersistentData.maxScoreHard = 0;
        Social.acceptSignIn = true;
        // Each local best above its board is posted: 30 beats 5 and 4 beats an empty board, while
        // the hard best of 0 is not posted.
        GooglePlay.signIn();
        Assert.Equal(30, Social.scores[GooglePlay.leaderboardMaxScoreNormalID]);
        Assert.Equal(4, Social.scores[GooglePlay.leaderboardMaxScoreEasyID]);
        Assert.False(Social.scores.ContainsKey(GooglePlay.leaderboardMaxScoreHardID));
        // acceptSignIn is still true, so a second automatic sign-in would set authenticated; its
        // staying false shows the reloaded menu does not sign in again.
        Social.localUser.authenticated = false;
        SceneManager.LoadScene("MainMenu");
        Engine.RunFrames(2);
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void PostsReachThePlatformOnlyWhenSignedIn()
    {
        Open("MainMenu");
        // The first pass, signed out, posts nothing that reaches Social: the board holds 6 from
        // the second pass rather than 7, and steps holds 2 rather than 4.
        for (int i = 0; i < 2; i++)
        {
            GooglePlay.postLeaderBoardScore("board", 7 - i);
            GooglePlay.postIncrementAchievementScore("steps", 2);
            GooglePlay.postUnlockAchievementScore("unlocked");
            Social.acceptSignIn = true;
            GooglePlay.signIn();
        }
        Assert.Equal(6, Social.scores["board"]);
        Assert.Equal(2, Social.achievements["steps"]);
        // The unlock is recorded as progress 100.
        Assert.Equal(100, Social.achievements["unlocked"]);
    }

    [Fact]
    public void ABombBlowsUpThePartOfItsObstacle()
    {
        Open("Game");
        Pool(Kind.ObstacleParticle, At<SpriteRenderer>(0, 0));
        GameObject bomb = At<Bomb>(0, 5);
        // The bomb carries id 3 like its obstacle; getObstacleByID skips it and the decoy with id
        // 4 at the same spot.
        bomb.AddComponent<IdHandler>().id = 3;
        At<IdHandler>(0, 5).GetComponent<IdHandler>().id = 4;
        GameObject obstacle = At<IdHandler>(0, 5);
        obstacle.GetComponent<IdHandler>().id = 3;
        At<Transform>(0, 5, obstacle.transform);
        // The second child of obstacle 3, part, holds two children at (-1, 6, 5) and (1, 7, 5).
        Transform part = At<Transform>(0, 5, obstacle.transform).transform;
        At<Transform>(-1, 6, part);
        At<Transform>(1, 7, part);
        bomb.SendMessage("OnCollisionEnter2D", new Collision2D());
        // One particle is spawned at each child's x and y, with z set to 0.
        Assert.Equal(new[] { new Vector3(-1, 6, 0), new Vector3(1, 7, 0) },
            GameObject.FindObjectsOfType<SpriteRenderer>().Select(particle => particle.transform.position));
        Assert.False(part.gameObject.activeSelf || bomb.activeSelf);
        // The bomb went back to the pool, so the next bomb Spawn returns the same object.
        Assert.Same(bomb, ObjectPool.Spawn(Kind.Bomb, default));
    }

    [Fact]
    public void CleanUpScriptsPoolWhatLeavesTheScreenAndKeepTheRest()
    {
        Open("Game");
        // A pool with no prefabs is enough here: the objects only go into its queues, and Spawn
        // hands them back without instantiating.
        new GameObject().AddComponent<ObjectPool>();
        GameObject Moving(float x, MovingObstacle.Direction direction)
        {
            GameObject obj = At<DestroyMovingObstacle>(x, 0);
            obj.AddComponent<MovingObstacle>().direction = direction;
            return obj;
        }
        GameObject[] boxes = { At<SpriteRenderer>(0, -11.5f), At<SpriteRenderer>(0, -10.5f) };
        // Both boxes are 2 high, so the box at -11.5 has its top at -10.5 and is destroyed, while
        // the one at -10.5 has its top at -9.5 and is kept.
        foreach (GameObject box in boxes) box.AddComponent<DestroyBox>().GetComponent<SpriteRenderer>().bounds.size.y = 2;
        // Bomb, obstacle and slow-down objects go to the pool at y -10.5 and stay at -9.5, and
        // moving obstacles go at x -3.6 or 3.6 in their own direction; each limit lies between
        // those values.
        GameObject[] gone = { At<DestroyBomb>(0, -10.5f), At<DestroyObstacle>(0, -10.5f), At<DestroySlowDownTime>(0, -10.5f),
            Moving(-3.6f, MovingObstacle.Direction.LEFT), Moving(3.6f, MovingObstacle.Direction.RIGHT) };
        GameObject[] stay = { At<DestroyBomb>(0, -9.5f), At<DestroyObstacle>(0, -9.5f), At<DestroySlowDownTime>(0, -9.5f),
            Moving(-3.4f, MovingObstacle.Direction.LEFT), Moving(3.4f, MovingObstacle.Direction.RIGHT), boxes[1] };
        Engine.RunFrames(1);
        Assert.All(stay, obj => Assert.True(obj != null && obj.activeSelf));
        // The low box is destroyed, not pooled, so it compares equal to null.
        Assert.True(boxes[0] == null);
        Kind[] types = { Kind.Bomb, Kind.Obstacle, Kind.SlowDownTime, Kind.MovingObstacle, Kind.MovingObstacle };
        for (int i = 0; i < 5; i++) Assert.Same(gone[i], ObjectPool.Spawn(types[i], default));
    }

    [Fact]
    public void SpawnReusesAKeptObjectElsePlacesACopyOfThePrefab()
    {
        Open("Game");
        GameObject prefab = new GameObject();
        // The prefab's child sits at local (0, 1, 5) under a prefab at the origin.
        At<Transform>(0, 1, prefab.transform);
        Pool(Kind.Obstacle, prefab);
        GameObject made = ObjectPool.Spawn(Kind.Obstacle, new Vector3(2, 3, 0));
        Assert.True(made != prefab && made.activeSelf);
        // The child's local position is copied, so a copy placed at (2, 3, 0) has its child at (2,
        // 4, 5).
        Assert.Equal(new Vector3(2, 4, 5), made.transform.GetChild(0).position);
        ObjectPool.Destroy(Kind.Obstacle, made);
        Assert.False(made.activeSelf);
        // The kept object is reused, then moved to y 9 and activated again.
        Assert.Same(made, ObjectPool.Spawn(Kind.Obstacle, new Vector3(0, 9, 0)));
        Assert.True(made.activeSelf && made.transform.position.y == 9);
    }
}
