// Stand-in for Unity's Standard Assets follow camera (UnityStandardAssets.Cameras.AutoCam): the
// scripts only turn it off and on and turn its transform, so it has no members of its own.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
    }
}
