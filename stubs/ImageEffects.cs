// Stand-in for the engine's standard image effects, not their code: camera components that are only
// switched on and off, with no rendering behind them.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour { }
    public class ColorCorrectionCurves : MonoBehaviour { }
    public class Antialiasing : MonoBehaviour { }
    public class MotionBlur : MonoBehaviour { }
}
