/*
 * Shows a message panel for three seconds: ShowMessage, a coroutine, sets the text, activates
 * PanelObj, waits, then hides it. Instance finds the first active MessagePopup and caches it until
 * that object is destroyed.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class MessagePopup : MonoBehaviour
{
    private static MessagePopup _instance;
    public static MessagePopup Instance{
		get{
			 if(_instance == null){
                 _instance = FindObjectOfType<MessagePopup>();
             }
			return _instance;
		}
	}

    public GameObject PanelObj;
    public TextMeshProUGUI MessageText;

    public static IEnumerator ShowMessage(string message){
        Instance.MessageText.text = message;
        Instance.PanelObj.SetActive(true);
        yield return new WaitForSeconds(3f);
        Instance.PanelObj.SetActive(false);
    }
}
