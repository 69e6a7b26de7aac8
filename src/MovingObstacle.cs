/*
 * Tags a moving obstacle with a direction, LEFT or RIGHT, for other scripts.
 */
using UnityEngine;

public class MovingObstacle : MonoBehaviour
{
    public enum Direction { LEFT, RIGHT }
    public Direction direction;
}
