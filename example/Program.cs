// The entry point: it does the engine's part. Each scene's objects are built in code and their public fields wired as a
// Unity scene would; typed button names go to the current scene's listeners, as a button's onClick would.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene("MainMenu");
Engine.RunFrames(60);
Console.WriteLine(Scenes.Status());
string button;
while ((button = Console.ReadLine()?.Trim()) != null)
{
    try
    {
        if (!Scenes.Press(button))
        {
            Console.WriteLine($"No {button} button in {SceneManager.activeScene}");
            continue;
        }
    }
    catch (Exception error) { Console.WriteLine(error.InnerException?.Message); } // the engine logs it and goes on
    if (Application.hasQuit) break;
    Engine.RunFrames(60);
    Console.WriteLine(Scenes.Status());
}

public static class Scenes
{
    public static void Register()
    {
        SceneManager.builders["MainMenu"] = () =>
        {
            ButtonListeners listeners = CameraAndBlacker().AddComponent<ButtonListeners>();
            listeners.MainMenuObj = new GameObject();
            listeners.ScoreTextObj = Hidden();
            new GameObject().AddComponent<GooglePlay>();
            MessagePopup popup = new GameObject().AddComponent<MessagePopup>();
            popup.PanelObj = Hidden();
            popup.MessageText = popup.PanelObj.AddComponent<TextMeshProUGUI>();
        };
        SceneManager.builders["OptionsMenu"] = () =>
        {
            CameraAndBlacker().AddComponent<ButtonListenersOptions>();
            new GameObject().AddComponent<Difficulty>().DifficultyText = new GameObject().AddComponent<TextMeshProUGUI>();
        };
        SceneManager.builders["Game"] = () => CameraAndBlacker().AddComponent<ButtonListeners>().ScoreTextObj = new GameObject();
    }

    // A camera at y 0 and a Blacker on a black Image; returns an object for the scene's listeners.
    static GameObject CameraAndBlacker()
    {
        new GameObject().AddComponent<Camera>();
        GameObject blacker = new GameObject();
        blacker.AddComponent<Image>().color = new Color(0, 0, 0, 1);
        blacker.AddComponent<Blacker>();
        return new GameObject();
    }

    static GameObject Hidden()
    {
        GameObject obj = new GameObject();
        obj.SetActive(false);
        return obj;
    }

    public static bool Press(string button)
    {
        foreach (MonoBehaviour listener in GameObject.FindObjectsOfType<MonoBehaviour>())
        {
            var method = listener.GetType().GetMethod($"On{button}ButtonListener");
            if (method == null) continue;
            method.Invoke(listener, null);
            return true;
        }
        return false;
    }

    public static string Status()
    {
        string line = $"{SceneManager.activeScene}: camera y {Camera.main.transform.position.y:0.##}, playing {Move.isPlaying}";
        if (ButtonListeners.Instance != null)
            line += ", score text " + (ButtonListeners.Instance.ScoreTextObj.activeSelf ? "shown" : "hidden");
        if (Difficulty.Instance != null)
            line += ", difficulty " + Difficulty.Instance.DifficultyText.text;
        if (MessagePopup.Instance != null && MessagePopup.Instance.PanelObj.activeSelf)
            line += ", popup: " + MessagePopup.Instance.MessageText.text;
        return line;
    }
}
