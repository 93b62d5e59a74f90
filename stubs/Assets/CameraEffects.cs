// Stand-ins for the camera image effects (Standard Assets' depth of field, scatter depth of field,
// antialiasing, HBAO) and the Colorful photo filter: nothing is drawn, they are enabled or not and
// keep their settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class DepthOfFieldDeprecated : MonoBehaviour { }
}

public class DepthOfFieldScatter : MonoBehaviour { }

public class AntialiasingAsPostEffect : MonoBehaviour { }

public class HBAO_Integrated : MonoBehaviour { }

namespace Colorful
{
    public class PhotoFilter : MonoBehaviour
    {
        public float Density = 0.35f;
    }
}
