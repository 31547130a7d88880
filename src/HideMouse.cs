/*
 * A sleep timeout of -1 keeps the device screen from dimming or sleeping; EnableWWMouse only logs
 * a message and changes nothing.
 */
using UnityEngine;

public class HideMouse : MonoBehaviour
{
    public bool disableMouse = true;

    void Start()
    {
        Screen.sleepTimeout = -1;
    }

    public static void EnableWWMouse(bool isEnabled)
    {
        Debug.Log("mouse not reacting on mobile");
    }
}
