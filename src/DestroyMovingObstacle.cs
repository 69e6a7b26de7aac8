/*
 * Returns a moving obstacle to the pool once it passes x = ±3.5 on the side it travels toward; a
 * LEFT mover is checked only against -3.5, a RIGHT mover only against 3.5.
 */
using UnityEngine;

public class DestroyMovingObstacle : MonoBehaviour
{
    private MovingObstacle MovingObstacle;
    
    void Start()
    {
        MovingObstacle = GetComponent<MovingObstacle>();
    }

    void Update()
    {
        if(MovingObstacle.direction == MovingObstacle.Direction.LEFT){
            if(transform.position.x < -3.5){
                ObjectPool.Destroy(ObjectPool.ObjectType.MovingObstacle, gameObject);
            }
        }else if(MovingObstacle.direction == MovingObstacle.Direction.RIGHT){
            if(transform.position.x > 3.5){
                ObjectPool.Destroy(ObjectPool.ObjectType.MovingObstacle, gameObject);
            }
        }
    }
}
