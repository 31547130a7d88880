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
        const string Help = @"Options: --prefs <file> (PlayerPrefs file, default player.prefs), --controller (a controller plugged in at the start),
  --offer <ids> (the store item ids the store offers, default 0,1,2,3; every purchase is answered unpaid),
  --web <folder> (the pages of outside servers, as <folder>/<host>/<path>, e.g. the news feed)
Commands (each input command is followed by one frame):
  key <KeyCode>      press a key, e.g. key Escape
  pad <control>      press a controller control: DPadUp/Down/Left/Right, LeftStickUp/Down/Left/Right, Action1, Action2
  click <name>       touch a named object (Parent/Child paths allowed), or the one showing that text, e.g. click NewGameButton
  type <text>        type text into the selected input
  wait <seconds>     let time pass
  step [frames]      run frames
  screen | selected | level | prefs
  show <name>        an object's state and label text
  help | quit";

        public static void Main(string[] args)
        {
            string prefs = Path.GetFullPath("player.prefs");
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "--prefs") prefs = Path.GetFullPath(args[i + 1]);
            Console.WriteLine("PlayerPrefs file: " + prefs);
            // --controller: a controller is plugged in before the game starts.
            MenuScene.Start(prefs, args.Contains("--controller") ? "Controller" : null);
            // --web: the folder that stands for the outside servers (<folder>/<host>/<path>).
            int web = Array.IndexOf(args, "--web");
            if (web >= 0 && web < args.Length - 1) Host.WebFolder = Path.GetFullPath(args[web + 1]);
            // --offer: the store item ids the store stand-in offers (it answers every purchase unpaid).
            int offer = Array.IndexOf(args, "--offer");
            OuyaSDK.Offer((offer >= 0 && offer < args.Length - 1 ? args[offer + 1] : "0,1,2,3").Split(','));
            Console.WriteLine("First scene \"" + Application.loadedLevelName + "\" loaded. Type help for the commands.");

            string line;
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

        static void Run(string line)
        {
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "key":
                    Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    Host.Step();
                    break;
                case "pad":
                    if (InputManager.ActiveDevice.Name == "NullInputDevice") Host.AttachController("Controller");
                    Host.PressControl((InputControlType)Enum.Parse(typeof(InputControlType), arg, true));
                    Host.Step();
                    break;
                case "click":
                    // By name, or else by the text the player sees on it.
                    UILabel seen = UnityEngine.Object.FindObjectsOfType<UILabel>().FirstOrDefault(l => l.text == arg);
                    if (!Host.Click(arg) && (seen == null || !Host.Click(seen.transform.parent.gameObject)))
                        Console.WriteLine("! no active object named or showing " + arg);
                    Host.Step();
                    break;
                case "type":
                    Host.TypeText(arg);
                    Host.Step();
                    break;
                case "wait":
                    Host.Advance(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "step":
                    Host.Step(arg.Length == 0 ? 1 : int.Parse(arg));
                    break;
                case "screen":
                    LevelLoader loader = LevelLoader.Current;
                    Console.WriteLine("screen: " + (loader != null && loader.ActiveScene != null ? loader.ActiveScene.name : "none"));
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
                    foreach (var pref in Host.Prefs) Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
                    break;
                case "show":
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
