// Stand-in for the Moga controller plug-in: the pad's buttons and sticks are the keys and axes the host sets.
using UnityEngine;

public class Moga_ControllerManager : MonoBehaviour
{
    public KeyCode p1ButtonA = KeyCode.Joystick1Button0;
    public KeyCode p1ButtonB = KeyCode.Joystick1Button1;
    public KeyCode p1ButtonX = KeyCode.Joystick1Button2;
    public KeyCode p1ButtonY = KeyCode.Joystick1Button3;
}

public static class Moga_Input
{
    static bool registered;
    internal static void Reset() { registered = false; }

    public static void RegisterMogaController() { registered = true; }
    public static bool GetKeyDown(KeyCode key) { return registered && Input.GetKeyDown(key); }
    public static float GetAxis(string axis) { return registered ? Input.GetAxis(axis) : 0; }
}
