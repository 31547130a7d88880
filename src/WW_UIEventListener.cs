/*
 * Polls input every frame and forwards it as navigation, confirm and cancel calls to whichever
 * WW_UIEventHandler is stored in WWUIEventHandler. Update picks the input sources from
 * ActivePlatform. PC reads the keyboard and controllers, phone reads Escape and controllers, and
 * OUYA reads controllers only while not paused. Screens register themselves through the static
 * Current. SettingsEventHandler, for example, assigns itself in OnEnable. WWUIEventHandler must
 * therefore be set before any input arrives, or the forwarded calls have no target.
 */
using InControl;
using UnityEngine;

public class WW_UIEventListener : MonoBehaviour
{
    #region PLATFORM WORKAROUND FOR OUYA - 
    private const KeyCode OUYAMoveLeft = KeyCode.Joystick1Button10;
    private const KeyCode OUYAMoveRight = KeyCode.Joystick1Button11;
    private const KeyCode OUYAMoveUp = KeyCode.Joystick1Button8;
    private const KeyCode OUYAMoveDown = KeyCode.Joystick1Button9;
    private const KeyCode OUYAButtonO = KeyCode.Joystick1Button0;
    private const KeyCode OUYAButtonU = KeyCode.Joystick1Button1;
    private const KeyCode OUYAButtonY = KeyCode.Joystick1Button2;
    private const KeyCode OUYAButtonA = KeyCode.Joystick1Button3;
    #endregion

    private const KeyCode PCMoveLeft = KeyCode.LeftArrow;
    private const KeyCode PCMoveRight = KeyCode.RightArrow;
    private const KeyCode PCMoveUp = KeyCode.UpArrow;
    private const KeyCode PCMoveDown = KeyCode.DownArrow;
    private const KeyCode PCMoveLeftAlt = KeyCode.A;
    private const KeyCode PCMoveRightAlt = KeyCode.D;
    private const KeyCode PCMoveUpAlt = KeyCode.W;
    private const KeyCode PCMoveDownAlt = KeyCode.S;
    private const KeyCode PCButtonEnter = KeyCode.Return;
    private const KeyCode PCButtonEscape = KeyCode.Escape;
    private const KeyCode PCButtonSpace = KeyCode.Space;

    public const bool PlatformAndroid_NOT_OUYA = true;

    /// <summary>
    /// Each screen overwrites this on enable, so only the most recently enabled screen receives
    /// input.
    /// </summary>
    public WW_UIEventHandler WWUIEventHandler;
    public string ActivePlatform;
    public bool ActiveController;
    public bool IsPaused;

    private static WW_UIEventListener _current;
    public PaymentBase Payment;

    /// <summary>
    /// Other classes compare ActivePlatform against these same literal strings, such as
    /// "PLATFORMPC", so the values must stay identical everywhere.
    /// </summary>
    public readonly string PlatformOuya = "PLATFORMOUYA";
    public readonly string PlatformPc = "PLATFORMPC";
    public readonly string PlatformPhone = "PLATFORMPHONE";

    /// <summary>
    /// Current refers to whichever instance was constructed last.
    /// </summary>
    private WW_UIEventListener()
    {
        _current = this;
    }

    public static WW_UIEventListener Current {
        get
        {
            return _current;
        }
    }

    /// <summary>
    /// This file only ever sets ActiveController to true; no code here sets it back to false.
    /// </summary>
    void OnEnable()
    {

        // "NullInputDevice" is the device name when no controller is attached.
        if (InputManager.ActiveDevice.Name != "NullInputDevice")
        {
            ActiveController = true;
        }
    }

    /// <summary>
    /// The platform is set to phone unconditionally, so Update takes the phone branch after this
    /// call.
    /// </summary>
    public void InitializePlatform()
    {
        // ---- ANDROID SETUP ---------------------------------------
        ActivePlatform = PlatformPhone;

        Debug.Log("ActivePlatform " + ActivePlatform);
    }

    /// <summary>
    /// If ActivePlatform matches none of the three names, nothing is forwarded this frame.
    /// </summary>
    private void Update()
    {
        //On PC
        if (ActivePlatform.Equals(PlatformPc))
        {
            HandleKeyboardInput();
            HandleAllControllers();
        }
        else if (ActivePlatform.Equals(PlatformOuya) && !IsPaused)
        {
            HandleAllControllers();
        }
        else if (ActivePlatform.Equals(PlatformPhone))
        {
            // On phones, the back key arrives as Escape.
            if (Input.GetKeyDown(PCButtonEscape))
            {
                WWUIEventHandler.CancelPressed();
            }

            HandleAllControllers();
        }
    }

    /// <summary>
    /// Handles one direction per frame, checked in left, right, up, down order. Escape wins over
    /// Enter.
    /// </summary>
    private void HandleKeyboardInput()
    {
        // Directions fire on key down, but Enter and Space fire on key up. Pressing and releasing
        // Enter sends a single EnterPressed on the release frame.
        if (Input.GetKeyDown(PCMoveLeft) || Input.GetKeyDown(PCMoveLeftAlt))
        {
            WWUIEventHandler.LeftPressed();
        }
        else if (Input.GetKeyDown(PCMoveRight) || Input.GetKeyDown(PCMoveRightAlt))
        {
            WWUIEventHandler.RightPressed();
        }
        else if (Input.GetKeyDown(PCMoveUp) || Input.GetKeyDown(PCMoveUpAlt))
        {
                WWUIEventHandler.UpPressed();
        }
        else if (Input.GetKeyDown(PCMoveDown) || Input.GetKeyDown(PCMoveDownAlt))
        {
                WWUIEventHandler.DownPressed();
        }

        // This chain is separate from the direction chain, so Escape and an arrow pressed in the
        // same frame both forward a call.
        if (Input.GetKeyDown(PCButtonEscape))
        {
            WWUIEventHandler.CancelPressed();
        }
        else if(Input.GetKeyUp(PCButtonEnter) || Input.GetKeyUp(PCButtonSpace))
        {
            WWUIEventHandler.EnterPressed();
        }
    }

    private void HandleOuyaInput()
    {
    }

    
    /// <summary>
    /// Stick deflection above 0.35 or a d-pad press counts. Held input repeats every 0.25 s through
    /// the handler timer. The first action in a frame starts the lockout, so later checks in that
    /// frame are ignored.
    /// </summary>
    private void HandleAllControllers()
    {
        const float stickThreshold = 0.35f;

        // Horizontal and vertical input form separate if/else chains. If the stick reads left 0.5
        // and up 0.4, both exceed 0.35, and LeftPressed is checked before UpPressed.
        if (InputManager.ActiveDevice.GetControl(InputControlType.LeftStickLeft).Value > stickThreshold || InputManager.ActiveDevice.GetControl(InputControlType.DPadLeft).IsPressed)
        {
            WWUIEventHandler.LeftPressed(true);
        }
        else if (InputManager.ActiveDevice.GetControl(InputControlType.LeftStickRight).Value > stickThreshold || InputManager.ActiveDevice.GetControl(InputControlType.DPadRight).IsPressed)
        {
            WWUIEventHandler.RightPressed(true);
        }

        if(InputManager.ActiveDevice.GetControl(InputControlType.LeftStickUp).Value > stickThreshold || InputManager.ActiveDevice.GetControl(InputControlType.DPadUp).IsPressed)
        {
                WWUIEventHandler.UpPressed(true);
        }
        else if(InputManager.ActiveDevice.GetControl(InputControlType.LeftStickDown).Value > stickThreshold || InputManager.ActiveDevice.GetControl(InputControlType.DPadDown).IsPressed)
        {
                WWUIEventHandler.DownPressed(true);
        }
        // Action1 is tested before Action2, so holding both counts as confirm, not cancel.
        if(InputManager.ActiveDevice.GetControl(InputControlType.Action1).IsPressed)
        {
            WWUIEventHandler.EnterPressed(true);
        }
        else if(InputManager.ActiveDevice.GetControl(InputControlType.Action2).IsPressed)
        {
            WWUIEventHandler.CancelPressed(true);
        }
    }

    /// <summary>
    /// IsPaused is only read in the OUYA branch of Update, so pausing has no effect on PC or phone
    /// input.
    /// </summary>
    public void OuyaOnPause()
    {
        IsPaused = true;
    }

    public void OuyaOnResume()
    {
        IsPaused = false;
    }
}
