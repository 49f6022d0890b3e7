/*
 * Holds the latest checkpoint fraction reached by the player and by the enemy.
 */
using UnityEngine;

public class DistanceCovered : MonoBehaviour {
    public float Player_distance;
    public float Enemy_distance;
}
