/*
 * Returns a bomb to the pool once it is more than 10 units below the main camera.
 */
using UnityEngine;

public class DestroyBomb : MonoBehaviour
{
    private Transform CameraObj;
    
    void Start()
    {
        CameraObj = Camera.main.transform;
    }

    void Update()
    {
        if(CameraObj.position.y - transform.position.y > 10){
            ObjectPool.Destroy(ObjectPool.ObjectType.Bomb, this.gameObject);
        }
    }
}
