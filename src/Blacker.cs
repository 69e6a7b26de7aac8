/*
 * Fades a full-screen Image between transparent and opaque black, one step per frame, and can load
 * a scene once it is fully black. The static flags isBlack and isChanging outlive scene loads, so
 * a new Blacker still sees isBlack true and its Start can fade back in. The step size assumes 60
 * frames a second and ignores the real frame time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Blacker : MonoBehaviour
{
    /// <summary>
    /// Fade length in seconds; each frame moves alpha by (1/60)/0.2 ≈ 0.083, so a full fade takes
    /// about 12 frames.
    /// </summary>
    private float timeNeeded = 0.2f;

    private static Blacker _instance;
    public static Blacker Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Blacker>();
            }
            return _instance;
        }
    }

    private Image BlackerImage;

    /// <summary>
    /// Starts true because each scene opens covered; UnBlack refuses to run unless this is set.
    /// </summary>
    public static bool isBlack = true;
    public static bool isChanging = false;

    /// <summary>
    /// Caches the Image that every fade reads and writes through the singleton, so it must run
    /// before any coroutine touches Instance.BlackerImage.
    /// </summary>
    private void Awake() {
        BlackerImage = Instance.GetComponent<Image>();
    }

    void Start()
    {
        StartCoroutine(UnBlack());
    }

    /// <summary>
    /// Refuses to start during another fade or when already black; the follow-up UnBlack is started
    /// on Instance because a static method has no MonoBehaviour of its own to run it.
    /// </summary>
    public static IEnumerator BecomeBlack(bool unblackToo){
        if(isChanging){
            Debug.Log("You must wait for the process to finish before starting a new one");
            yield break;
        }else if(isBlack){
            Debug.Log("You are trying to black the screen but its already black");
            yield break;
        }
        isChanging = true;

        while(Instance.BlackerImage.color.a < 1f){
            Color col = Instance.BlackerImage.color;
            Instance.BlackerImage.color = new Color(col.r, col.g, col.b, col.a + (1f/60)/Instance.timeNeeded);
            yield return null;
        }
        isBlack = true;
        isChanging = false;

        if(unblackToo){
            Instance.StartCoroutine(UnBlack());
        }
    }

    /// <summary>
    /// Same fade, then it clears Wall.collided, resets statics (passing true only for "MainMenu"),
    /// and loads the named scene.
    /// </summary>
    public static IEnumerator BecomeBlack(bool unblackToo, string sceneToGo){
        if(isChanging){
            Debug.Log("You must wait for the process to finish before starting a new one");
            yield break;
        }else if(isBlack){
            Debug.Log("You are trying to black the screen but its already black");
            yield break;
        }
        isChanging = true;

        while(Instance.BlackerImage.color.a < 1f){
            Color col = Instance.BlackerImage.color;
            Instance.BlackerImage.color = new Color(col.r, col.g, col.b, col.a + (1f/60)/Instance.timeNeeded);
            yield return null;
        }
        isBlack = true;
        isChanging = false;
        Wall.collided = false; //so the score count doesnt stop working when you return to the game
        ResetStatic.Reset(sceneToGo == "MainMenu"); //reset stuff
        SceneManager.LoadScene(sceneToGo);
        yield return new WaitForSeconds(0.5f);
    }
    
    /// <summary>
    /// Only checks isBlack, and sets isBlack to false once alpha reaches zero or below.
    /// </summary>
    public static IEnumerator UnBlack(){
        if(!isBlack){
            Debug.Log("You are trying to unblack the screen but isn't black");
            yield break;
        }

        while(Instance.BlackerImage.color.a > 0f){
            Color col = Instance.BlackerImage.color;
            Instance.BlackerImage.color = new Color(col.r, col.g, col.b, col.a - (1f/60)/Instance.timeNeeded);
            yield return null;
        }

        isBlack = false;
    }
}
