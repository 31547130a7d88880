// The start: loads the first scene on the stand-in engine, then takes typed commands in the host's place.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using InControl;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Printed by the help command. It lists the options that Main reads and the verbs that Run
        /// handles.
        /// </summary>
        const string Help = @"Options: --prefs <file> (PlayerPrefs file, default player.prefs), --controller (a controller plugged in at the start),
  --offer <ids> (the store item ids the store offers, default 0,1,2,3; every purchase is answered unpaid),
  --web <folder> (the pages of outside servers, as <folder>/<host>/<path>, e.g. the news feed)
Commands (each input command is followed by one frame):
  key <KeyCode>      press a key, e.g. key Escape
  pad <control>      press a controller control: DPadUp/Down/Left/Right, LeftStickUp/Down/Left/Right, Action1..Action4
  hold <key|control> <seconds>   hold a key (e.g. Escape) or a controller control (e.g. LeftStickRight, RightBumper)
  stick <x> <y> <seconds>        tilt the on-screen joystick (-1..1) for a time
  moga <A|B|X|Y>                 press a Moga pad button
  mogastick <x> <y> <seconds>    tilt the Moga stick for a time
  touch <x> <y>                  tap the screen at a pixel
  swipe <x1> <y1> <x2> <y2>      drag a finger across the screen
  player             Elena's form, position and animation, and the prompts shown
  click <name>       touch a named object (Parent/Child paths allowed), or the one showing that text, or an OnGUI button's text, e.g. click NewGameButton
  type <text>        type text into the selected input
  wait <seconds>     let time pass
  step [frames]      run frames
  screen | selected | level | prefs
  show <name>        an object's state and label text
  help | quit";

        public static void Main(string[] args)
        {
            // The default prefs file is player.prefs, resolved against the working directory. The
            // loop stops one short of the end, so a trailing --prefs with no value is ignored. If
            // --prefs is given more than once, the last one wins.
            string prefs = Path.GetFullPath("player.prefs");
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "--prefs") prefs = Path.GetFullPath(args[i + 1]);
            Console.WriteLine("PlayerPrefs file: " + prefs);
            // The game logs some lines every frame: a run of the same line is printed once, with its count.
            string last = null;
            int repeats = 0;
            // The closure keeps last and repeats between calls. A count is printed only when a
            // different line arrives, so a run that is still going when input ends is never
            // reported. For example, A, A, A, B prints A, then "(the line above 2 more times)",
            // then B.
            Host.Output = text =>
            {
                if (text == last) { repeats++; return; }
                if (repeats > 0) Console.WriteLine("  (the line above " + repeats + " more times)");
                Console.WriteLine(text);
                last = text;
                repeats = 0;
            };
            // Tap and swipe gestures are echoed to the console.
            HerhangiGestureManager.OnTap += (finger, pos) => Console.WriteLine("gesture: tap at " + pos);
            HerhangiGestureManager.OnSwipe += (finger, start, direction, velocity) => Console.WriteLine("gesture: swipe " + direction + " from " + start);
            // --controller: a controller is plugged in before the game starts.
            MenuScene.Start(prefs, args.Contains("--controller") ? "Controller" : null);
            // --web: the folder that stands for the outside servers (<folder>/<host>/<path>).
            int web = Array.IndexOf(args, "--web");
            // The flag is used only when a value follows it.
            if (web >= 0 && web < args.Length - 1) Host.WebFolder = Path.GetFullPath(args[web + 1]);
            // --offer: the store item ids the store stand-in offers (it answers every purchase unpaid).
            int offer = Array.IndexOf(args, "--offer");
            // The ids are split on commas without trimming, so "0, 1" keeps the space in " 1".
            OuyaSDK.Offer((offer >= 0 && offer < args.Length - 1 ? args[offer + 1] : "0,1,2,3").Split(','));
            Console.WriteLine("First scene \"" + Application.loadedLevelName + "\" loaded. Type help for the commands.");

            string line;
            // The loop reads until input ends. Blank lines and lines starting with # are skipped
            // without being echoed. "quit" is checked before Run. Any exception, such as a bad
            // enum or number, is printed with "!" and the loop goes on. A quit requested by the
            // game ends the loop after the command that caused it.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (line == "quit") break;
                try { Run(line); }
                catch (Exception e) { Console.WriteLine("! " + e.Message); }
                if (Host.QuitRequested)
                {
                    Console.WriteLine("The game has quit.");
                    break;
                }
            }
        }

        static float[] Numbers(string arg)
        {
            // Splits on spaces and parses with the invariant culture, so "0.5" reads the same in
            // every locale. A bad number throws, and Main reports the error.
            return arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        }

        static void Run(string line)
        {
            // The verb runs up to the first space, and the rest is trimmed. For example, "hold
            // Escape 2" gives the verb "hold" and the arg "Escape 2".
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "key":
                    // The parse ignores case, so "key escape" works.
                    Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    Host.Step();
                    break;
                case "pad":
                    // A controller is attached first whenever only the null device is active.
                    if (InputManager.ActiveDevice.Name == "NullInputDevice") Host.AttachController("Controller");
                    Host.PressControl((InputControlType)Enum.Parse(typeof(InputControlType), arg, true));
                    Host.Step();
                    break;
                case "click":
                    // By name, or else by the text the player sees on it, or on an OnGUI button.
                    UILabel seen = UnityEngine.Object.FindObjectsOfType<UILabel>().FirstOrDefault(l => l.text == arg);
                    if (!Host.Click(arg) && (seen == null || !Host.Click(seen.transform.parent.gameObject)) && !Host.ClickButton(arg))
                        Console.WriteLine("! no active object named or showing " + arg);
                    Host.Step();
                    break;
                case "hold":
                {
                    string[] a = arg.Split(' ');
                    float seconds = float.Parse(a[1], CultureInfo.InvariantCulture);
                    // The first word is tried as a KeyCode first. "Escape" is a KeyCode, while
                    // "RightBumper" is not and so is treated as a controller control, which is
                    // held at 1 and then released to 0.
                    if (Enum.TryParse(a[0], true, out KeyCode key))
                    {
                        Host.HoldKey(key, true);
                        Host.Advance(seconds);
                        Host.HoldKey(key, false);
                    }
                    else
                    {
                        if (InputManager.ActiveDevice.Name == "NullInputDevice") Host.AttachController("Controller");
                        var control = (InputControlType)Enum.Parse(typeof(InputControlType), a[0], true);
                        Host.SetControl(control, 1);
                        Host.Advance(seconds);
                        Host.SetControl(control, 0);
                    }
                    Host.Step();
                    break;
                }
                case "stick":
                {
                    float[] a = Numbers(arg);
                    // Only the first on-screen joystick found is tilted. It is reset to centre,
                    // and then two frames run.
                    CNAbstractController stick = UnityEngine.Object.FindObjectOfType<CNAbstractController>();
                    if (stick == null) { Console.WriteLine("! no on-screen joystick in this scene"); break; }
                    stick.horizontal = a[0];
                    stick.vertical = a[1];
                    Host.Advance(a[2]);
                    stick.horizontal = stick.vertical = 0;
                    Host.Step(2);
                    break;
                }
                case "moga":
                    // The index of the letter in "ABXY" selects the button: A is Joystick1Button0,
                    // B is Button1, X is Button2 and Y is Button3.
                    Host.PressKey(KeyCode.Joystick1Button0 + "ABXY".IndexOf(char.ToUpper(arg[0])));
                    Host.Step();
                    break;
                case "mogastick":
                {
                    float[] a = Numbers(arg);
                    // The pad's vertical axis is up-negative, as the plug-in reports it.
                    Host.SetAxis("Horizontal", a[0]);
                    // So "mogastick 0 1 1" sets Vertical to -1 for one second.
                    Host.SetAxis("Vertical", -a[1]);
                    Host.Advance(a[2]);
                    Host.SetAxis("Horizontal", 0);
                    Host.SetAxis("Vertical", 0);
                    Host.Step();
                    break;
                }
                case "touch":
                {
                    float[] a = Numbers(arg);
                    // Finger 0 begins and ends at the same pixel, with one frame after each phase.
                    Host.Touch(0, new Vector2(a[0], a[1]), TouchPhase.Began);
                    Host.Step();
                    Host.Touch(0, new Vector2(a[0], a[1]), TouchPhase.Ended);
                    Host.Step();
                    break;
                }
                case "swipe":
                {
                    float[] a = Numbers(arg);
                    // Six points are spaced evenly along the line, one per frame, with phases
                    // Began, four times Moved, then Ended. For example, "swipe 0 0 100 0" touches
                    // at x 0, 20, 40, 60, 80 and 100.
                    for (int i = 0; i <= 5; i++)
                    {
                        var at = new Vector2(a[0] + (a[2] - a[0]) * i / 5, a[1] + (a[3] - a[1]) * i / 5);
                        Host.Touch(0, at, i == 0 ? TouchPhase.Began : i == 5 ? TouchPhase.Ended : TouchPhase.Moved);
                        Host.Step();
                    }
                    break;
                }
                case "player":
                    if (Player.activeFormObject == null) { Console.WriteLine("! no player in this scene"); break; }
                    Console.WriteLine("form: " + Player.activeForm + ", at " + Player.activeFormObject.transform.position
                        + ", animation " + (Player.activeAniSpriteAnimator.CurrentClip != null ? Player.activeAniSpriteAnimator.CurrentClip.name : "none")
                        + (Player.inputDisabled ? ", input off" : ""));
                    foreach (string name in new[] { "HUD/Instructions", "HUD/ShortMessage" })
                    {
                        GameObject text = GameObject.Find(name);
                        if (text != null && text.GetComponent<UILabel>().text.Length > 0)
                            Console.WriteLine(name.Substring(4) + ": " + text.GetComponent<UILabel>().text);
                    }
                    break;
                case "type":
                    Host.TypeText(arg);
                    Host.Step();
                    break;
                case "wait":
                    Host.Advance(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "step":
                    // With no argument, a single frame runs.
                    Host.Step(arg.Length == 0 ? 1 : int.Parse(arg));
                    break;
                case "screen":
                    LevelLoader loader = LevelLoader.Current;
                    Console.WriteLine("screen: " + (loader != null && loader.ActiveScene != null ? loader.ActiveScene.name : "none"));
                    // Lists every object whose name ends in Popup or PopupPanel. FindObjectsOfType
                    // returns only active objects, so only open popups are shown.
                    foreach (GameObject popup in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                                 .Where(g => g.name.EndsWith("Popup") || g.name.EndsWith("PopupPanel")))
                        Console.WriteLine("open: " + popup.name);
                    break;
                case "selected":
                    Console.WriteLine("selected: " + (UICamera.selectedObject != null ? UICamera.selectedObject.name : "none"));
                    break;
                case "level":
                    Console.WriteLine("level: " + Application.loadedLevelName);
                    break;
                case "prefs":
                    // Values are printed with the invariant culture.
                    foreach (var pref in Host.Prefs) Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    // GameObject.Find sees only active objects, so an inactive one is reported as
                    // not active. The text shown is that of the first UILabel found on the object
                    // or its children.
                    GameObject go = GameObject.Find(arg);
                    if (go == null) { Console.WriteLine(arg + ": not active"); break; }
                    UILabel label = go.GetComponentInChildren<UILabel>();
                    Console.WriteLine(arg + ": active" + (label != null ? ", text \"" + label.text + "\"" : ""));
                    break;
                case "help":
                    Console.WriteLine(Help);
                    break;
                default:
                    Console.WriteLine("! unknown command; type help");
                    break;
            }
        }
    }
}
