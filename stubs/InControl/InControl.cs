// Stand-in for the InControl controller plug-in: a null device unless the host attaches one.
using System;
using System.Collections.Generic;

namespace InControl
{
    public enum InputControlType
    {
        LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        Action1, Action2, Action3, Action4,
        LeftBumper, RightBumper, LeftTrigger, RightTrigger
    }

    public class InputControl
    {
        public float Value { get; private set; }
        public bool IsPressed { get { return Value > 0.5f; } }
        internal void Set(float value) { Value = value; }
    }

    public class InputDevice
    {
        public static InputDevice Null { get; internal set; } = new InputDevice("NullInputDevice");
        readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();
        public string Name { get; private set; }
        public InputDevice(string name) { Name = name; }

        public InputControl GetControl(InputControlType type)
        {
            if (!controls.TryGetValue(type, out InputControl c)) controls[type] = c = new InputControl();
            return c;
        }
    }

    public static class InputManager
    {
        static readonly List<InputDevice> devices = new List<InputDevice>();
        public static event Action<InputDevice> OnDeviceAttached;
        public static event Action<InputDevice> OnDeviceDetached;

        /// <summary>
        /// The last device attached counts as active here, whatever input it has; InControl itself
        /// makes ActiveDevice the device that last had input.
        /// </summary>
        public static InputDevice ActiveDevice { get { return devices.Count > 0 ? devices[devices.Count - 1] : InputDevice.Null; } }

        public static void AttachDevice(InputDevice device)
        {
            devices.Add(device);
            OnDeviceAttached?.Invoke(device);
        }

        public static void DetachDevice(InputDevice device)
        {
            if (devices.Remove(device)) OnDeviceDetached?.Invoke(device);
        }

        internal static void Reset()
        {
            devices.Clear();
            OnDeviceAttached = null;
            OnDeviceDetached = null;
            InputDevice.Null = new InputDevice("NullInputDevice");
        }
    }
}
