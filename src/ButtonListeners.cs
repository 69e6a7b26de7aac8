using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

#if UNITY_ANDROID
using GooglePlayGames;
#endif

public class ButtonListeners : MonoBehaviour
{
	private static ButtonListeners _instance;
    public static ButtonListeners Instance{
		get{
			 if(_instance == null){
                 _instance = FindObjectOfType<ButtonListeners>();
             }
			return _instance;
		}
	}

	public GameObject MainMenuObj;
	public GameObject ScoreTextObj;

	private float moveAmount = 10f;
	private float transitionTimeOnPlay = 0.7f;
	public static IEnumerator MoveGO(GameObject _gameObject, Vector3 position){
		Vector3 MainMenuObjStartPos = Instance.MainMenuObj.transform.position;

		while(_gameObject.transform.position != position)
		{
			float fps = 1/Time.deltaTime;

			float difference = position.y - _gameObject.transform.position.y;
			if(difference < 0){ //Because, sometimes, some sort of magic, the nano second that Move.isPlaying = true; gets in, the code seems to stay behind 1 or two frames, making the difference what it should be plus a little bit more. This is to keep it precise
				// add the amount the gameObject is overflowing
				_gameObject.transform.position -= new Vector3(0, -difference, 0);
				break;
			}
			_gameObject.transform.position += position * 1/fps * 1/Instance.transitionTimeOnPlay;

			Instance.MainMenuObj.transform.position -= position * 1/fps * 1/Instance.transitionTimeOnPlay * Screen.height/10;

			yield return null;
		}
		Move.isPlaying = true;
		Instance.ScoreTextObj.SetActive(true);
	}

	public void OnPlayButtonListener(){
		StartCoroutine(MoveGO(Camera.main.gameObject, new Vector3(0,moveAmount, 0)));
	}

	public void OnOptionsButtonListener(){
		StartCoroutine(Blacker.BecomeBlack(true, "OptionsMenu"));
	}

	public void OnLeaderboardsButtonListener(){
		//if not authenticated with social, authenticate
		#if UNITY_ANDROID
		if(!Social.localUser.authenticated){
			GooglePlay.signIn();
			return;
		}
		#endif
		
		Social.ShowLeaderboardUI();
	}

	public void OnAchievementsButtonListener(){
		//if not authenticated with social, authenticate
		#if UNITY_ANDROID
		if(!Social.localUser.authenticated){
			GooglePlay.signIn();
			return;
		}
		#endif
		
		Social.ShowAchievementsUI();
	}

	public void OnPowerOffButtonListener(){
		Application.Quit();
	}

	public void OnHomeButtonListener(){
		StartCoroutine(Blacker.BecomeBlack(true, "MainMenu"));
	}

	public void OnRestartButtonListener(){
		StartCoroutine(Blacker.BecomeBlack(true, "Game"));
	}

	private void loadMainMenuScene(){
		SceneManager.LoadScene("MainMenu");
	}

	private void loadGameScene(){
		SceneManager.LoadScene("Game");
		ScoreTextObj.SetActive(true);
	}
}
