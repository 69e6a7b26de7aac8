/*
 * When a bomb hits something, it finds the obstacle with the same IdHandler id, spawns particles
 * at two child positions with z set to 0, hides that part, and returns the bomb to the pool.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public void action(){ //the bomb

        GameObject obstacle = IdHandler.getObstacleByID(GetComponent<IdHandler>().id);
        for (int i = 0; i < 2; i++)
        {
            Vector3 pos = obstacle.transform.GetChild(1).GetChild(i).transform.position;
            ObjectPool.Spawn(ObjectPool.ObjectType.ObstacleParticle, new Vector3(pos.x, pos.y, 0));
        }
        obstacle.transform.GetChild(1).gameObject.SetActive(false);
    }

    private void OnCollisionEnter2D(Collision2D other) {
        action();
        ObjectPool.Destroy(ObjectPool.ObjectType.Bomb, gameObject);
    }
}
