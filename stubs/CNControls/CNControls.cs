// Stand-in for the CN Controls on-screen joystick: its axes are plain values the host sets (nothing is touched or drawn).
using UnityEngine;

/// <summary>An on-screen control. Not abstract here, so that a scene can hold one as it is.</summary>
public class CNAbstractController : MonoBehaviour
{
    /// <summary>The stick's tilt, -1..1 on each axis.</summary>
    public float horizontal, vertical;

    /// <summary>By the engine's axis names: "Horizontal" or "Vertical"; any other name is 0.</summary>
    public float GetAxis(string axisName)
    {
        if (axisName == "Horizontal") return horizontal;
        if (axisName == "Vertical") return vertical;
        return 0;
    }
}
