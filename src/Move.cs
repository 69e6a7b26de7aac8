/*
 * Holds a static play flag shared by all scripts; false at start.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public static bool isPlaying = false;
}
