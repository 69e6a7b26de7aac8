using UnityEngine;

public class IdHandler : MonoBehaviour
{
    public int id;

    /// <summary>
    /// The active obstacle holding id; a bomb carries its obstacle's id, so bombs are passed over.
    /// </summary>
    public static GameObject getObstacleByID(int id){
        foreach(IdHandler handler in FindObjectsOfType<IdHandler>()){
            if(handler.id == id && handler.GetComponent<Bomb>() == null){
                return handler.gameObject;
            }
        }
        return null;
    }
}
