/*
 * Declares no members and adds no behaviour of its own.
 */
using UnityEngine;

public class KeyboardControl : MonoBehaviour
{
}
