/*
 * Options-menu buttons: Back fades out to MainMenu, and the arrows lower or raise the saved
 * difficulty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonListenersOptions : MonoBehaviour
{
	public void OnBackButtonListener(){
		StartCoroutine(Blacker.BecomeBlack(true, "MainMenu"));
	}

	public void OnLeftArrowButtonListener(){
		Difficulty.DecreaseDifficulty();
	}

	public void OnRightArrowButtonListener(){
        Difficulty.IncreaseDifficulty();
	}
}
