/*
 * Destroys the box outright once its top edge, its centre plus half the sprite height, is over 10
 * units below the camera.
 */
using UnityEngine;

public class DestroyBox : MonoBehaviour
{
    private Transform CameraObj;
    
    void Start()
    {
        CameraObj = Camera.main.transform;
    }

    void Update()
    {
        float objTop = transform.position.y + GetComponent<SpriteRenderer>().bounds.size.y/2;
        if(CameraObj.position.y - objTop > 10){
            Destroy(this.gameObject);
        }
    }
}
