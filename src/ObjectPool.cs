/*
 * Recycles objects by type. Spawn dequeues a kept object of that type when one waits, else
 * instantiates the prefab at the type's enum index, then places and activates it. Destroy
 * deactivates an object and queues it under the given type, creating the queue on first use. Both
 * reach the pool through Instance, which caches the first active ObjectPool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    private static ObjectPool _instance;
    public static ObjectPool Instance{
		get{
			 if(_instance == null){
                 _instance = FindObjectOfType<ObjectPool>();
             }
			return _instance;
		}
	}

    public enum ObjectType { Obstacle, MovingObstacle, Bomb, SlowDownTime, ObstacleParticle }

    /// <summary>
    /// One prefab for each ObjectType, in the order of the enum.
    /// </summary>
    public GameObject[] prefabs;
    private Dictionary<ObjectType, Queue<GameObject>> kept = new Dictionary<ObjectType, Queue<GameObject>>();

    public static GameObject Spawn(ObjectType type, Vector3 position){
        Queue<GameObject> queue;
        GameObject obj = Instance.kept.TryGetValue(type, out queue) && queue.Count > 0 ? queue.Dequeue() : Instantiate(Instance.prefabs[(int)type]);
        obj.transform.position = position;
        obj.SetActive(true);
        return obj;
    }

    public static void Destroy(ObjectType type, GameObject obj){
        obj.SetActive(false);
        if(!Instance.kept.ContainsKey(type)){
            Instance.kept[type] = new Queue<GameObject>();
        }
        Instance.kept[type].Enqueue(obj);
    }
}
