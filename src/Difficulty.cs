/*
 * Keeps PersistentData.difficulty between 0 and 2, saves each change under "difficulty", and shows
 * it as EASY, NORMAL or HARD on a label reached through the singleton.
 */
using UnityEngine;
using TMPro;

public class Difficulty : MonoBehaviour
{
    private static Difficulty _instance;
    public static Difficulty Instance{
		get{
			 if(_instance == null){
                 _instance = FindObjectOfType<Difficulty>();
             }
			return _instance;
		}
	}
    public TextMeshProUGUI DifficultyText;

    void Start()
    {
        changeTextToDifficulty(PersistentData.difficulty);
    }

    /// <summary>
    /// At 2 the call does nothing, so repeated presses never go past HARD.
    /// </summary>
    public static void IncreaseDifficulty(){
        if(PersistentData.difficulty < 2){
            PersistentData.difficulty++;
            PersistentData.saveData("difficulty", PersistentData.difficulty);
            changeTextToDifficulty(PersistentData.difficulty);
        }
    }
    /// <summary>
    /// At 0 the call does nothing, so the value never drops below EASY.
    /// </summary>
    public static void DecreaseDifficulty(){
        if(PersistentData.difficulty > 0){
            PersistentData.difficulty--;
            PersistentData.saveData("difficulty", PersistentData.difficulty);
            changeTextToDifficulty(PersistentData.difficulty);
        }
    }

    /// <summary>
    /// Picks the text from PersistentData.difficulty; any value outside 0 to 2 leaves the label
    /// unchanged.
    /// </summary>
    public static void changeTextToDifficulty(int difficulty){
        if(PersistentData.difficulty == 0){
            Instance.DifficultyText.text = "EASY";
        }else if(PersistentData.difficulty == 1){
            Instance.DifficultyText.text = "NORMAL";
        }else if(PersistentData.difficulty == 2){
            Instance.DifficultyText.text = "HARD";
        }
    }
}
