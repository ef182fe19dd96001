// Plain stand-in for the Unity engine: UnityStandardAssets.ImageEffects.Blur (a settings holder).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    // Holder of the blur settings; nothing is drawn.
    public class Blur : MonoBehaviour
    {
        public int iterations = 3;
        public float blurSpread = 0.6f;
        public Shader blurShader;
    }
}
