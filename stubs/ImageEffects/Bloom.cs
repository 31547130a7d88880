// Stand-in for the standard assets' Bloom image effect: plain settings on the camera (nothing is drawn).
using UnityEngine;

public class Bloom : MonoBehaviour
{
    public float bloomIntensity;
    public float bloomThreshhold;
}
