// Stand-in for the 2DVLS (2D Volumetric Lights and Shadows) light: plain settings, nothing is lit.
using UnityEngine;

public class Light2D : MonoBehaviour
{
    /// <summary>How far the light reaches, in world units; HOTween tweens it by name.</summary>
    public float LightRadius = 1;
}
