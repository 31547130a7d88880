// Stand-in for the Colorful image effects: plain settings on the camera (nothing is drawn).
using UnityEngine;

public class CC_BrightnessContrastGamma : MonoBehaviour
{
    public float brightness;
}

public class CC_RadialBlur : MonoBehaviour
{
}

public class CC_DoubleVision : MonoBehaviour
{
}
