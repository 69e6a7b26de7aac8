/*
 * Returns an obstacle to the pool once it is more than 10 units below the main camera.
 */
using UnityEngine;

public class DestroyObstacle : MonoBehaviour
{
    private Transform CameraObj;

    void Start()
    {
        CameraObj = Camera.main.transform;
    }

    void Update()
    {
        if(CameraObj.position.y - transform.position.y > 10){
            ObjectPool.Destroy(ObjectPool.ObjectType.Obstacle, this.gameObject);
        }
    }
}
