// Stands in for Unity's standard assets: the camera script's type alone, which GamePlayHud looks up.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
    }
}
