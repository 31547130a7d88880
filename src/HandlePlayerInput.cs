/*
 * Turns InControl controller, keyboard and legacy joystick input into shared static state:
 * movement forces for "human" and "ghost", the name of the current button, and a run flag. The
 * first instance to be enabled becomes Current and persists across scene loads. It subscribes to
 * device attach and detach events, which toggle a shared controller flag. Each Update either
 * cancels all forces while the game is paused, or reads the active InControl device when a
 * controller is present. The static helpers formatAssignedKey and getAssignedKey turn logical
 * button names into bracketed labels for the active platform.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class HandlePlayerInput : MonoBehaviour
{
    [NonSerialized]
    public static float deadZone = 0.005f;

    /// <summary>
    /// Holds a logical button name such as KEY_O, or empty. Every input path writes this one slot,
    /// so the last writer in a frame wins. Several paths leave it unchanged when nothing matches.
    /// </summary>
    [NonSerialized]
    public static string CURRENT_BUTTON_DOWN = string.Empty;

    /// <summary>
    /// Logical button names used on all platforms. formatAssignedKey maps them to PC keys only when
    /// ACTIVE_PLATFORM is PLATFORM_PC.
    /// </summary>
    [NonSerialized]
    public static string KEY_O = "O";

    [NonSerialized]
    public static string KEY_U = "U";

    [NonSerialized]
    public static string KEY_Y = "Y";

    [NonSerialized]
    public static string KEY_A = "A";

    [NonSerialized]
    public static string KEY_CHANGEFORM = "Q";

    /// <summary>
    /// PC equivalents are compared with the upper-cased Input.inputString, so letters must be upper
    /// case. "ESC" is matched through the Escape branch of handleKeyboardInput instead. With these
    /// defaults, Space gives KEY_O, R gives KEY_U, E gives KEY_Y and Escape gives KEY_A.
    /// </summary>
    [NonSerialized]
    public static string KEY_O_EQUIVALENT_ON_PC = " ";

    [NonSerialized]
    public static string KEY_U_EQUIVALENT_ON_PC = "R";

    [NonSerialized]
    public static string KEY_Y_EQUIVALENT_ON_PC = "E";

    [NonSerialized]
    public static string KEY_A_EQUIVALENT_ON_PC = "ESC";

    /// <summary>
    /// On PC, formatAssignedKey returns these direction names unchanged instead of mapping them to
    /// a key.
    /// </summary>
    [NonSerialized]
    public static string KEY_TRIGGER_UP = "UP";

    [NonSerialized]
    public static string KEY_TRIGGER_DOWN = "DOWN";

    [NonSerialized]
    public static string KEY_TRIGGER_LEFT = "LEFT";

    [NonSerialized]
    public static string KEY_TRIGGER_RIGHT = "RIGHT";

    [NonSerialized]
    public static string KEY_TRIGGER_NA = "NA";

    /// <summary>
    /// The arrow keys are OR-ed with the _ALT keys below, so either set moves in the same
    /// direction.
    /// </summary>
    [NonSerialized]
    public static KeyCode PC_MOVE_LEFT = KeyCode.LeftArrow;

    [NonSerialized]
    public static KeyCode PC_MOVE_RIGHT = KeyCode.RightArrow;

    [NonSerialized]
    public static KeyCode PC_MOVE_UP = KeyCode.UpArrow;

    [NonSerialized]
    public static KeyCode PC_MOVE_DOWN = KeyCode.DownArrow;

    [NonSerialized]
    public static KeyCode PC_MOVE_LEFT_ALT = KeyCode.A;

    [NonSerialized]
    public static KeyCode PC_MOVE_RIGHT_ALT = KeyCode.D;

    [NonSerialized]
    public static KeyCode PC_MOVE_UP_ALT = KeyCode.W;

    [NonSerialized]
    public static KeyCode PC_MOVE_DOWN_ALT = KeyCode.S;

    /// <summary>
    /// formatAssignedKey compares ACTIVE_PLATFORM against these strings to choose its mapping.
    /// </summary>
    [NonSerialized]
    public static string PLATFORM_PHONE = "PLATFORMPHONE";

    [NonSerialized]
    public static string PLATFORM_OUYA = "PLATFORMOUYA";

    [NonSerialized]
    public static string PLATFORM_PC = "PLATFORMPC";

    /// <summary>
    /// Set by the first OnEnable, and cleared only when that same instance is destroyed.
    /// </summary>
    [NonSerialized]
    public static HandlePlayerInput Current;

    /// <summary>
    /// Must be assigned in the Inspector, because the first OnEnable calls SetActive(true) on it.
    /// </summary>
    public GameObject VirtualController;

    /// <summary>
    /// Per-direction movement amounts. The controller and keyboard paths write 0 or 1.
    /// handleJoyPadInput writes the signed axis value, so left and down come out negative there.
    /// </summary>
    [NonSerialized]
    public static float FORCE_LEFT_HUMAN;

    [NonSerialized]
    public static float FORCE_DOWN_HUMAN;

    [NonSerialized]
    public static float FORCE_UP_HUMAN;

    [NonSerialized]
    public static float FORCE_RIGHT_HUMAN;

    /// <summary>
    /// Ghost forces follow the human ones. The keyboard and controller paths negate left and down
    /// (left 1 gives ghost -1) and copy right and up. handleJoyPadInput copies all four unchanged.
    /// </summary>
    [NonSerialized]
    public static float FORCE_LEFT_GHOST;

    [NonSerialized]
    public static float FORCE_DOWN_GHOST;

    [NonSerialized]
    public static float FORCE_UP_GHOST;

    [NonSerialized]
    public static float FORCE_RIGHT_GHOST;

    /// <summary>
    /// Set by handleControllerInput from the bumpers, triggers, Shift keys or a strong stick push.
    /// cancelForces clears it.
    /// </summary>
    [NonSerialized]
    public static bool IS_RUN_BUTTON_DOWN;

    /// <summary>
    /// Null until the first OnEnable sets PLATFORM_PHONE. formatAssignedKey treats any other value
    /// as an unknown platform.
    /// </summary>
    [NonSerialized]
    public static string ACTIVE_PLATFORM;

    /// <summary>
    /// IgnoreGameUserInput sets this flag; this class never reads it.
    /// </summary>
    [NonSerialized]
    public static bool ignoreGameInput;

    /// <summary>
    /// Only handleKeyboardInput writes this flag. It turns true when the KEY_O equivalent is typed
    /// and false on a call with no typed text. cancelForces leaves it alone.
    /// </summary>
    [NonSerialized]
    public static bool ACTION_KEY_PRESSED;

    /// <summary>
    /// Static, so it is shared by every instance and stays set even when Current changes.
    /// </summary>
    [NonSerialized]
    private static bool isControllerActive;

    /// <summary>
    /// A stick magnitude at or above this value forces the run flag on in handleControllerInput.
    /// </summary>
    private float runSensitivity;

    private string debugStr;

    /// <summary>
    /// Keeps the exact delegate added to InputManager so OnDestroy can remove that same instance. A
    /// new lambda would not match, and removing it would do nothing.
    /// </summary>
    private Action<InControl.InputDevice> onDeviceAttached;

    private Action<InControl.InputDevice> onDeviceDetached;

    /// <summary>
    /// Unity creates MonoBehaviours itself, so only field defaults are set here.
    /// </summary>
    public HandlePlayerInput()
    {
        runSensitivity = 0.8f;
        debugStr = "Start";
    }

    public virtual void  OnEnable()
    {
        Debug.Log(":INPUT Initializing HandlePlayerInput [HandlePlayerInput] ");
        // Unity's bool conversion of an Object is false for both null and destroyed objects. A
        // destroyed former Current therefore lets this instance take over.
        if (Current)
        {
            Debug.Log(":INPUT HandlePlayerInput already initiated. Disabling this one");
            // Returning here skips DontDestroyOnLoad and the event subscriptions, so only the
            // first instance listens for devices.
            return;
        }
        Current = this;
        DontDestroyOnLoad(gameObject);
        // A device attached before the subscriptions below raises no event for this handler. An
        // already active device is therefore marked present right away.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(InControl.InputManager.ActiveDevice, InControl.InputDevice.Null))
        {
            HandleOnDeviceAttached();
        }
        InControl.InputManager.OnDeviceAttached += onDeviceAttached = device => HandleOnDeviceAttached();
        InControl.InputManager.OnDeviceDetached += onDeviceDetached = device => HandleOnDeviceDetached();
        // The platform is always set to phone and the on-screen controller is shown, whatever
        // device is attached.
        ACTIVE_PLATFORM = PLATFORM_PHONE;
        VirtualController.SetActive(true);
        Debug.Log(":INPUT KRESOINITOUYA. Platform:" + ACTIVE_PLATFORM);
    }

    public virtual void  OnDestroy()
    {
        Debug.Log(":GAME Preparing to destroy HandlePlayerInput. Checking if it \'s current...");
        // Only the current instance clears Current and drops its device listeners, so destroying a
        // duplicate leaves the active one registered.
        if (Current == this)
        {
            Debug.Log(":GAME Preparing to destroy HandlePlayerInput. Yes, it\'s current - unregister OUYA listeners (OUYA only).");
            InControl.InputManager.OnDeviceAttached -= onDeviceAttached;
            InControl.InputManager.OnDeviceDetached -= onDeviceDetached;
            // Clearing Current lets a later instance's OnEnable become the active one.
            Current = null;
        }
        else
        {
            Debug.Log(":GAME Preparing to destroy HandlePlayerInput. No, it isn\'t current, do nothing.");
        }
    }

    public virtual void  HandleOnDeviceAttached()
    {
        isControllerActive = true;
    }

    /// <summary>
    /// Any detach clears the shared flag, even if another device is still attached.
    /// </summary>
    public virtual void  HandleOnDeviceDetached()
    {
        isControllerActive = false;
    }

    public virtual void  Update()
    {
        // While paused, all forces and the button are zeroed each frame, so no movement is left
        // over when play resumes.
        if (SavedSettings.IsGamePaused)
        {
            MyCamera.adjustBrightness();
            cancelForces();
            // Each paused frame sets Player.nextTriggTime to the current time plus
            // Player.nextTriggTimePause. After unpausing it therefore lies that far past the last
            // paused frame.
            Player.nextTriggTime = Time.time + Player.nextTriggTimePause;
        }
        else
        {
            // Update reads only the InControl device; handleKeyboardInput and handleJoyPadInput
            // are not called from here.
            if (isControllerActive)
            {
                handleControllerInput();
            }
        }
    }

    public virtual void  handleControllerInput()
    {
        // Stick readings are made digital: a left-stick value of 0.3 sets the force to 1, while
        // 0.2 sets nothing. The D-pad counts as pressed regardless of this threshold.
        float stickThreshold = 0.25f;
        // Left is tested before right, so holding both sets only the left force. Forces set here
        // stay at 1 until cancelForces or another handler overwrites them.
        if (InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.LeftStickLeft).Value > stickThreshold || InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.DPadLeft).IsPressed)
        {
            FORCE_LEFT_HUMAN = 1;
            FORCE_LEFT_GHOST = -FORCE_LEFT_HUMAN;
        }
        else
        {
            if (InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.LeftStickRight).Value > stickThreshold || InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.DPadRight).IsPressed)
            {
                FORCE_RIGHT_HUMAN = 1;
                FORCE_RIGHT_GHOST = FORCE_RIGHT_HUMAN;
            }
        }
        // Up wins over down in the same way that left wins over right.
        if (InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.LeftStickUp).Value > stickThreshold || InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.DPadUp).IsPressed)
        {
            FORCE_UP_HUMAN = 1;
            FORCE_UP_GHOST = FORCE_UP_HUMAN;
        }
        else
        {
            if (InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.LeftStickDown).Value > stickThreshold || InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.DPadDown).IsPressed)
            {
                FORCE_DOWN_HUMAN = 1;
                FORCE_DOWN_GHOST = -FORCE_DOWN_HUMAN;
            }
        }
        // Priority is Action1, then Action2, Action3, Action4. If none is pressed,
        // CURRENT_BUTTON_DOWN keeps its previous value. No controller button maps to KEY_U.
        if (InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.Action1).IsPressed)
        {
            CURRENT_BUTTON_DOWN = KEY_O;
        }
        else
        {
            if (InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.Action2).IsPressed)
            {
                CURRENT_BUTTON_DOWN = KEY_A;
            }
            else
            {
                if (InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.Action3).IsPressed)
                {
                    CURRENT_BUTTON_DOWN = KEY_CHANGEFORM;
                }
                else
                {
                    if (InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.Action4).IsPressed)
                    {
                        CURRENT_BUTTON_DOWN = KEY_Y;
                    }
                }
            }
        }
        // The keyboard Shift keys also count as run here, but only while a controller is active,
        // since only then does Update call this method.
        if (InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.LeftBumper).IsPressed || InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.RightBumper).IsPressed || InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.LeftTrigger).IsPressed || InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.RightTrigger).IsPressed || Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            IS_RUN_BUTTON_DOWN = true;
        }
        else
        {
            IS_RUN_BUTTON_DOWN = false;
        }
        // A strong horizontal stick push turns the run flag on without a run button. At 0.9 the
        // flag becomes true. At 0.5 the flag keeps whatever the bumper check set.
        if (Mathf.Abs(InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.LeftStickLeft).Value) >= runSensitivity || !(Mathf.Abs(InControl.InputManager.ActiveDevice.GetControl(InControl.InputControlType.LeftStickRight).Value) < runSensitivity))
        {
            IS_RUN_BUTTON_DOWN = true;
        }
    }

    public virtual void  handleKeyboardInput()
    {
        // Zeroing first means a released key stops its direction on the next call.
        FORCE_LEFT_HUMAN = 0;
        FORCE_RIGHT_HUMAN = 0;
        FORCE_UP_HUMAN = 0;
        FORCE_DOWN_HUMAN = 0;
        // Left wins when both left and right keys are held. Up likewise wins over down.
        if (Input.GetKey(PC_MOVE_LEFT) || Input.GetKey(PC_MOVE_LEFT_ALT))
        {
            FORCE_LEFT_HUMAN = 1;
        }
        else
        {
            if (Input.GetKey(PC_MOVE_RIGHT) || Input.GetKey(PC_MOVE_RIGHT_ALT))
            {
                FORCE_RIGHT_HUMAN = 1;
            }
        }
        if (Input.GetKey(PC_MOVE_UP) || Input.GetKey(PC_MOVE_UP_ALT))
        {
            FORCE_UP_HUMAN = 1;
        }
        else
        {
            if (Input.GetKey(PC_MOVE_DOWN) || Input.GetKey(PC_MOVE_DOWN_ALT))
            {
                FORCE_DOWN_HUMAN = 1;
            }
        }
        // With left held: human left 1 gives ghost left -1. With up held: ghost up 1.
        FORCE_LEFT_GHOST = -FORCE_LEFT_HUMAN;
        FORCE_RIGHT_GHOST = FORCE_RIGHT_HUMAN;
        FORCE_UP_GHOST = FORCE_UP_HUMAN;
        FORCE_DOWN_GHOST = -FORCE_DOWN_HUMAN;
        // With the default bindings only KEY_A_EQUIVALENT_ON_PC is "ESC", so Escape gives KEY_A.
        // The return skips the Return and typed-text checks, so the button is not cleared on this
        // call.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (KEY_O_EQUIVALENT_ON_PC == "ESC")
            {
                CURRENT_BUTTON_DOWN = KEY_O;
            }
            else
            {
                if (KEY_U_EQUIVALENT_ON_PC == "ESC")
                {
                    CURRENT_BUTTON_DOWN = KEY_U;
                }
                else
                {
                    if (KEY_Y_EQUIVALENT_ON_PC == "ESC")
                    {
                        CURRENT_BUTTON_DOWN = KEY_Y;
                    }
                    else
                    {
                        if (KEY_A_EQUIVALENT_ON_PC == "ESC")
                        {
                            CURRENT_BUTTON_DOWN = KEY_A;
                        }
                    }
                }
            }
            return;
        }
        // Return always gives KEY_O but does not set ACTION_KEY_PRESSED, unlike the Space
        // equivalent.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            CURRENT_BUTTON_DOWN = KEY_O;
        }
        else
        {
            // Input.inputString holds the characters typed this frame. Two characters in one
            // frame, such as "ER", match no binding and leave the button unchanged.
            if (Input.inputString != string.Empty)
            {
                // Typing "r" becomes "R", which equals KEY_U_EQUIVALENT_ON_PC and gives KEY_U.
                string typed = Input.inputString.ToUpper();
                if (typed == KEY_O_EQUIVALENT_ON_PC)
                {
                    CURRENT_BUTTON_DOWN = KEY_O;
                    ACTION_KEY_PRESSED = true;
                }
                else
                {
                    if (typed == KEY_U_EQUIVALENT_ON_PC)
                    {
                        CURRENT_BUTTON_DOWN = KEY_U;
                    }
                    else
                    {
                        if (typed == KEY_Y_EQUIVALENT_ON_PC)
                        {
                            CURRENT_BUTTON_DOWN = KEY_Y;
                        }
                        else
                        {
                            if (typed == KEY_A_EQUIVALENT_ON_PC)
                            {
                                CURRENT_BUTTON_DOWN = KEY_A;
                            }
                            else
                            {
                                // KEY_CHANGEFORM has no separate PC equivalent, so the typed text
                                // is compared with it directly.
                                if (typed == KEY_CHANGEFORM)
                                {
                                    CURRENT_BUTTON_DOWN = KEY_CHANGEFORM;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A call with no typed text clears both the button and the action flag.
                CURRENT_BUTTON_DOWN = string.Empty;
                ACTION_KEY_PRESSED = false;
            }
        }
    }

    public virtual void  handleOUYAInput()
    {
    }

    /// <summary>
    /// Maps joystick 1's first two axes straight into the forces, keeping their magnitude rather
    /// than snapping them to 1.
    /// </summary>
    public virtual void  handleJoyPadInput()
    {
        // A negative axis 1, for example -0.6, gives left -0.6 and right 0. A positive 0.4 gives
        // right 0.4 and left 0. Exactly 0 zeroes both.
        if (!(Input.GetAxis("Joy1 Axis 1") >= 0))
        {
            FORCE_LEFT_HUMAN = Input.GetAxis("Joy1 Axis 1");
            FORCE_RIGHT_HUMAN = 0;
        }
        else
        {
            if (!(Input.GetAxis("Joy1 Axis 1") <= 0))
            {
                FORCE_LEFT_HUMAN = 0;
                FORCE_RIGHT_HUMAN = Input.GetAxis("Joy1 Axis 1");
            }
            else
            {
                FORCE_LEFT_HUMAN = 0;
                FORCE_RIGHT_HUMAN = 0;
            }
        }
        // A positive axis 2 of 0.5 gives down -0.5. A negative -0.5 gives up 0.5. The opposite
        // direction is zeroed in each case.
        if (!(Input.GetAxis("Joy1 Axis 2") <= 0))
        {
            FORCE_UP_HUMAN = 0;
            FORCE_DOWN_HUMAN = -Input.GetAxis("Joy1 Axis 2");
        }
        else
        {
            if (!(Input.GetAxis("Joy1 Axis 2") >= 0))
            {
                FORCE_UP_HUMAN = -Input.GetAxis("Joy1 Axis 2");
                FORCE_DOWN_HUMAN = 0;
            }
            else
            {
                FORCE_UP_HUMAN = 0;
                FORCE_DOWN_HUMAN = 0;
            }
        }
        // The ghost forces copy the human ones unchanged here, so their signs come from the axis
        // values.
        FORCE_LEFT_GHOST = FORCE_LEFT_HUMAN;
        FORCE_RIGHT_GHOST = FORCE_RIGHT_HUMAN;
        FORCE_UP_GHOST = FORCE_UP_HUMAN;
        FORCE_DOWN_GHOST = FORCE_DOWN_HUMAN;
        // Button 14 is checked first, then 15, 12 and 13. Each one cancels all movement and the
        // run flag before setting the button. With no button held, the button name is cleared.
        if (Input.GetKey("joystick button 14"))
        {
            cancelForces();
            CURRENT_BUTTON_DOWN = KEY_O;
        }
        else
        {
            if (Input.GetKey("joystick button 15"))
            {
                cancelForces();
                CURRENT_BUTTON_DOWN = KEY_U;
            }
            else
            {
                if (Input.GetKey("joystick button 12"))
                {
                    cancelForces();
                    CURRENT_BUTTON_DOWN = KEY_Y;
                }
                else
                {
                    if (Input.GetKey("joystick button 13"))
                    {
                        cancelForces();
                        CURRENT_BUTTON_DOWN = KEY_A;
                    }
                    else
                    {
                        CURRENT_BUTTON_DOWN = string.Empty;
                    }
                }
            }
        }
        // Logs the time, button, the four human forces and the raw axis values on every call.
        debugStr = Time.time + "CURRENT_BUTTON_DOWN:" + CURRENT_BUTTON_DOWN;
        debugStr = debugStr + (" >>" + FORCE_LEFT_HUMAN + ">" + FORCE_RIGHT_HUMAN + ">" + FORCE_UP_HUMAN + ">" + FORCE_DOWN_HUMAN);
        debugStr = debugStr + ("J1A1:" + Input.GetAxis("Joy1 Axis 1") + " J1A2:" + Input.GetAxis("Joy1 Axis 2"));
        Debug.Log(debugStr);
    }

    /// <summary>
    /// Zeroes all eight forces, the run flag and the button. ACTION_KEY_PRESSED and ignoreGameInput
    /// are left unchanged.
    /// </summary>
    public static void  cancelForces()
    {
        FORCE_LEFT_GHOST = 0;
        FORCE_LEFT_HUMAN = 0;
        FORCE_RIGHT_GHOST = 0;
        FORCE_RIGHT_HUMAN = 0;
        FORCE_UP_GHOST = 0;
        FORCE_UP_HUMAN = 0;
        FORCE_DOWN_GHOST = 0;
        FORCE_DOWN_HUMAN = 0;
        IS_RUN_BUTTON_DOWN = false;
        CURRENT_BUTTON_DOWN = string.Empty;
    }

    /// <summary>
    /// Builds a bracketed label for a logical key. On PC, KEY_O maps to " ", then to "SPACE", and
    /// comes out as "[SPACE]". On phone, "O" comes out as "[O]". key must be one that
    /// formatAssignedKey recognises, because a null label cannot be upper-cased.
    /// </summary>
    public static string getAssignedKey(string key)
    {
        string label = formatAssignedKey(key);
        // " " comes either from the PC space binding or from formatAssignedKey's unknown-platform
        // result.
        if (label == " ")
        {
            label = "SPACE";
        }
        if (label == "SPACE")
        {
            // The stored language must have at least two characters for Substring(0, 2). The
            // default "English" gives "en", which matches no prefix, so the label stays "SPACE".
            string language = PlayerPrefs.GetString("Language", "English");
            string prefix = language.Substring(0, 2).ToLower();
            if (prefix == "br")
            {
                label = "espaço";
            }
            else
            {
                if (prefix == "ch")
                {
                    label = "空格键";
                }
                else
                {
                    if (prefix == "fr")
                    {
                        label = "espace";
                    }
                    else
                    {
                        if (prefix == "ge")
                        {
                            label = "Leertaste";
                        }
                        else
                        {
                            if (prefix == "it")
                            {
                                label = "spazio";
                            }
                            else
                            {
                                if (prefix == "po")
                                {
                                    label = "Spacja";
                                }
                                else
                                {
                                    if (prefix == "ru")
                                    {
                                        label = "Пробел";
                                    }
                                    else
                                    {
                                        if (prefix == "sp")
                                        {
                                            label = "espaciadora";
                                        }
                                        else
                                        {
                                            if (prefix == "uk")
                                            {
                                                label = "Пробіл";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // With language "French", the label becomes "espace" and is returned as "[ESPACE]".
        label = label.ToUpper();
        return "[" + label + "]";
    }

    /// <summary>
    /// On PC, the four action names are translated to their PC equivalents and direction names pass
    /// through unchanged. Phone and OUYA return the key as given.
    /// </summary>
    public static string formatAssignedKey(string key)
    {
        string assignedKey;
        if (ACTIVE_PLATFORM == PLATFORM_PC)
        {
            if (key == KEY_O)
            {
                assignedKey = KEY_O_EQUIVALENT_ON_PC;
            }
            else
            {
                if (key == KEY_U)
                {
                    assignedKey = KEY_U_EQUIVALENT_ON_PC;
                }
                else
                {
                    if (key == KEY_Y)
                    {
                        assignedKey = KEY_Y_EQUIVALENT_ON_PC;
                    }
                    else
                    {
                        if (key == KEY_A)
                        {
                            assignedKey = KEY_A_EQUIVALENT_ON_PC;
                        }
                        else
                        {
                            if (key == KEY_TRIGGER_UP || key == KEY_TRIGGER_DOWN || key == KEY_TRIGGER_LEFT || key == KEY_TRIGGER_RIGHT || key == KEY_TRIGGER_NA)
                            {
                                assignedKey = key;
                            }
                            else
                            {
                                Debug.LogWarning("Can\'t indetify this key [" + key + "] on this platform [" + ACTIVE_PLATFORM + "]");
                                // An unrecognised key on PC logs a warning and yields null.
                                assignedKey = null;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (ACTIVE_PLATFORM == PLATFORM_OUYA || ACTIVE_PLATFORM == PLATFORM_PHONE)
            {
                assignedKey = key;
            }
            else
            {
                Debug.LogError("Unknown platform! " + ACTIVE_PLATFORM);
                // An unknown platform, including the null value before any OnEnable, logs an error
                // and yields " ". getAssignedKey then shows this as the space label.
                assignedKey = " ";
            }
        }
        return assignedKey;
    }

    public static void  IgnoreGameUserInput(bool ignore)
    {
        Debug.Log(":INPUT \'IgnoreGameUserInput\' called [" + ignore + "]");
        ignoreGameInput = ignore;
    }

    /// <summary>
    /// Writes the string as given, without checking it. A later input handler in the same frame can
    /// overwrite it.
    /// </summary>
    public static void  virtualControllerInput(string key)
    {
        CURRENT_BUTTON_DOWN = key;
    }
}
