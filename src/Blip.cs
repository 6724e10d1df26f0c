/*
 * Marker data a radar blip keeps: its world position and landmark ID.
 */
using UnityEngine;

public class Blip : MonoBehaviour {

    public Vector3 WorldPosition;
    public string MarkID = string.Empty;
}
