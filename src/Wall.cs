/*
 * Holds one static collided flag that any script can read or set.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    public static bool collided = false;
}
