// Plays the engine's part: builds the scenes, sends Awake and Start, and feeds the player's lines to the scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // When a script loads scene levelN, the tractor level is built in its place.
    static Scenes() => Application.sceneLoader = name => Level();

    /// <summary>
    /// The GameObject constructor adds the object to Engine.scene, so Make must be called after
    /// Engine.NewScene. Objects made inactive cannot be found by GameObject.Find until a script
    /// activates them.
    /// </summary>
    static GameObject Make(string name, bool active = true) { var g = new GameObject(name); g.SetActive(active); return g; }

    public static eventHandlerMain Menu()
    {
        // This drops every object and pending coroutine from an earlier scene. PlayerPrefs and
        // static flags survive, which is how a second call to Menu sees what the first one saved.
        Engine.NewScene();
        Make("btn_music").AddComponent<Image>().sprite = new Sprite { name = "musicOn" };
        var holder = Make("mainHolder");
        holder.AddComponent<Animation>().clip = new AnimationClip { length = 2f };
        var menu = Make("menu");
        menu.AddComponent<AudioSource>();
        var main = menu.AddComponent<eventHandlerMain>();
        main.mainHolder = holder;
        main.textHolder = Make("textHolder");
        main.musicOffBtn = new Sprite { name = "musicOff" };
        var levels = menu.AddComponent<levelEventHandler>();
        levels.mainHolder = holder;
        for (int i = 1; i <= 3; i++)
        {
            // The loop variable is copied because the lambda would otherwise capture i itself,
            // which is 4 once the loop ends, and every button would call loadLevel(4).
            int level = i;
            var btn = Make("level" + i);
            btn.tag = "levelButton";
            btn.AddComponent<Image>();
            var button = btn.AddComponent<Button>();
            // Only level1 is tappable as built; the level scripts decide in Awake or Start whether
            // the other buttons unlock.
            button.interactable = i == 1;
            button.onClick.AddListener(() => levels.loadLevel(level));
        }
        // Begin runs only after every field is wired, so Awake and Start see the holders, sprites
        // and buttons already in place.
        Engine.Begin();
        return main;
    }

    public static characterHandler Level()
    {
        Engine.NewScene();
        var control = Make("tractor").AddComponent<controlScript>();
        control.FrontLeftWheel = Make("FrontLeftWheel").AddComponent<WheelCollider>();
        control.FrontRightWheel = Make("FrontRightWheel").AddComponent<WheelCollider>();
        // Both front wheels start with a brake torque of 50, the parked value the tests expect
        // whenever the farmer is on foot.
        control.FrontLeftWheel.brakeTorque = control.FrontRightWheel.brakeTorque = 50;
        control.mirrors = Make("mirrors").transform;
        control.mirrorsT = Make("mirrorsT").transform;
        // Only this collider carries the playerTrigger tag; the haystack collider is left
        // untagged, so it gives a second, untagged collider to enter.
        Make("tractorTrigger").AddComponent<Collider>().gameObject.tag = "playerTrigger";
        Make("haystack").AddComponent<Collider>();
        var player = Make("player");
        player.AddComponent<ThirdPersonController>();
        player.AddComponent<ThirdPersonCamera>();
        player.AddComponent<CharacterController>();
        var handler = player.AddComponent<characterHandler>();
        handler.controlHandler = control;
        handler.tractor = control.gameObject;
        handler.joystick = Make("joystick");
        handler.joystick.AddComponent<UltimateJoystickJAVA>();
        handler.characterCam = Make("characterCam");
        handler.characterMesh = Make("characterMesh");
        // These objects start inactive and stay hidden from Find until the handler switches them
        // on for driving.
        handler.tractorMainCam = Make("tractorMainCam", false);
        handler.tractorHeadCam = Make("tractorHeadCam", false);
        handler.steering = Make("steering", false);
        handler.tractorControls = Make("tractorControls", false);
        handler.tractorFarmer = Make("tractorFarmer", false);
        handler.btnEnterVehicleObj = Make("btn_enter_vehicle", false);
        handler.btnEnterVehicleObj.AddComponent<Button>();
        handler.tractorExitPoint = Make("tractorExitPoint");
        handler.tractorExitPoint.transform.position = new Vector3(4, 0, 2);
        Engine.Begin();
        return handler;
    }
}

public static class Program
{
    public static void Main()
    {
        Scenes.Menu();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // For example, "tap level2" gives the command "tap" with the single argument "level2".
            // Blank lines give no words and are skipped.
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length > 0) Run(w[0], w.Skip(1).ToArray());
        }
    }

    static void Run(string command, string[] a)
    {
        // The first argument names the target, which is looked up only among active objects;
        // without an argument the target is null.
        var target = a.Length > 0 ? GameObject.Find(a[0]) : null;
        switch (command)
        {
            case "enter":
            case "leave":
                var collider = target?.GetComponent<Collider>();
                if (collider == null) Console.WriteLine("no collider " + a[0]);
                else Engine.Scripts().ForEach(s => s.Send(command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider));
                break;
            case "tap":
                var button = target?.GetComponent<Button>();
                if (button == null) Console.WriteLine("no button on screen: " + a[0]);
                else button.Click();
                break;
            case "wait": Engine.Pass(float.Parse(a[0])); break;
            // Any word other than "yes" makes the next sign-in attempt refuse.
            case "signin": Social.localUser.answer = a[0] == "yes"; break;
            case "pref": PlayerPrefs.SetInt(a[0], int.Parse(a[1])); break;
            case "menu": Scenes.Menu(); break;
            case "show":
                foreach (var g in Engine.scene.Where(g => g.activeSelf))
                    Console.WriteLine(g.name + ": " + string.Join(", ", g.parts.Select(State)));
                break;
            default:
                // Every argument must be an integer, or int.Parse throws. "loadLevel 2", for
                // example, sends loadLevel with the boxed int 2. Count calls Send on every script
                // and does not stop at the first match.
                var args = a.Select(x => (object)int.Parse(x)).ToArray();
                if (Engine.Scripts().Count(s => s.Send(command, args)) == 0) Console.WriteLine("no handler " + command);
                break;
        }
    }

    /// <summary>
    /// The order of the cases matters: WheelCollider, AudioSource, Image and Button are all
    /// Behaviours, so they must come before the Behaviour case or they would only print on or off.
    /// </summary>
    static string State(Component c) => c.GetType().Name + " " + c switch
    {
        Transform t => "at " + t.position,
        WheelCollider w => "brakeTorque " + w.brakeTorque,
        AudioSource s => "mute " + s.mute,
        Image i => "sprite " + i.sprite?.name,
        Button b => "interactable " + b.interactable,
        Behaviour b => b.enabled ? "on" : "off",
        _ => ""
    };
}
