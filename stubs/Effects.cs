// Stand-ins for the shader and image effects: the 2DxFX effects _2dxFX_Jelly and _2dxFX_Slim and the
// Standard Assets Bloom. Nothing is drawn here: they are plain components holding what the code sets.
using UnityEngine;

public class _2dxFX_Jelly : MonoBehaviour { }

public class _2dxFX_Slim : MonoBehaviour
{
    public float TurnToLiquid;
}

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
        public float bloomThreshold = 0.5f;
    }
}
