// The game's scene, made in code where Unity would load it from the scene file: Load makes the objects,
// adds the game's scripts and sets their public fields; Play feeds the on-screen buttons, the axes and
// the contacts of one line of input and plays one frame of 0.5 s.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Scene
{
    /// <summary>
    /// All of a level's objects sit under Root, which starts hidden, so none of their scripts run
    /// until Root is shown.
    /// </summary>
    public class Level
    {
        public GameObject Root, Hud, Car, Goal, Obstacle, Rig;
        public Dot_Truck_Controller Truck;
        public RawImage Minimap;
    }

    public GameObject Menu, MenuCam, Overlay;
    public Text Title, Message, Message2;
    public readonly Dictionary<string, AudioSource> Sounds = new Dictionary<string, AudioSource>();
    public readonly List<GameObject> Buttons = new List<GameObject>();
    public readonly List<Level> Levels = new List<Level>();

    public static Scene Load()
    {
        // GameObjects register in the engine's static lists, so without this a second Load would
        // keep the earlier scene's objects, routines, clock and input running beside the new ones.
        Engine.Reset();
        var s = new Scene { Menu = Make("view1"), MenuCam = Make("Cam"), Overlay = Make("OBS", null, false) };
        GameObject title = Make("thetext", s.Menu);
        s.Title = title.AddComponent<Text>();
        s.Title.text = "LICENSE STAGE 0";
        s.Message = Make("myText", s.Menu).AddComponent<Text>();
        s.Message2 = Make("myText2", s.Menu).AddComponent<Text>();
        // Values by script field name: Fill sets only fields whose name is a key, and one object
        // may stand under two names, as the title Text under myText3.
        var v = new Dictionary<string, object>
        {
            ["view1"] = s.Menu, ["Cam"] = s.MenuCam, ["OBS"] = s.Overlay, ["thetext"] = title,
            ["myText"] = s.Message, ["myText2"] = s.Message2, ["myText3"] = s.Title,
            ["cube1"] = "Player", ["enemy"] = "Enemy", ["num"] = 1, ["Rspeed"] = 45f,
            ["maxMotorTorque"] = 400f, ["maxSteeringAngle"] = 30f, ["thedisact"] = Make("thedisact", null, false),
        };
        foreach (string n in new[] { "CarStart", "CarDrive", "HornSound", "BrakeSound", "yaaaay", "yaaaayLast", "awww" })
            v[n] = s.Sounds[n] = Make(n).AddComponent<AudioSource>();
        v["CarSound"] = v["CarDrive"];
        v["CarStartSound"] = v["CarStart"];
        // Level0 to Level10, and only the first two start shown. From 2 on, the button and its
        // lock, shown at first, go to the save manager by number, e.g. levselect4 and locklev4;
        // locks are not in Buttons, so they can't be pressed.
        for (int i = 0; i <= 10; i++)
        {
            GameObject button = s.Button("Level" + i, s.Menu, i < 2);
            if (i < 2) continue;
            v["levselect" + i] = button;
            v["locklev" + i] = Make("locklev" + i, s.Menu);
        }
        // Made before any level object, so each Engine.Frame runs the save manager's Awake, Start
        // and Update ahead of the level scripts.
        Fill(Make("SaveManager").AddComponent<SaveManager>(), v);

        for (int i = 0; i <= 10; i++)
        {
            var l = new Level { Root = Make("Level" + i, null, false) };
            l.Hud = Make("view2", l.Root, false);
            foreach (string n in new[] { "Horn", "Retry", "CamRR", "CamRL", "Camon" })
                s.Button(n, l.Hud, true);
            GameObject map = Make("MiniMap", l.Hud);
            l.Minimap = map.AddComponent<RawImage>();
            l.Minimap.color = new Color(1, 1, 1, 0.94f);
            l.Car = Make("Car", l.Root, true, "Player");
            l.Car.AddComponent<Collider>();
            l.Goal = Make("Goal", l.Root);
            l.Goal.AddComponent<Collider>();
            // Positions only show in Status; nothing collides by itself, and contacts come only
            // from words like car+goal in Play.
            l.Goal.transform.position = new Vector3(0, 0, 100);
            l.Obstacle = Make("Obstacle", l.Root, true, "Enemy");
            l.Obstacle.AddComponent<Collider>();
            l.Obstacle.transform.position = new Vector3(0, 0, 50);
            l.Rig = Make("CameraRig", l.Root);
            var lv = new Dictionary<string, object>(v)
            {
                ["view2"] = l.Hud, ["TheLevel"] = l.Root, ["Car"] = l.Car,
                ["truck_Infos"] = new List<Dot_Truck> { Pair(l.Car, true), Pair(l.Car, false) },
            };
            // Only levels 1 to 9 get a next level, e.g. level 1 gets levselect2 and locklev2; on
            // levels 0 and 10 those fields stay unset.
            if (i > 0 && i < 10)
            {
                lv["NextLevelSelect"] = v["levselect" + (i + 1)];
                lv["NextLock"] = v["locklev" + (i + 1)];
            }
            // The type is found by name in the save manager's assembly, e.g. Lev3select for i = 3,
            // so one such class must exist for each level.
            Fill(Make("Lev" + i + "select").AddComponent(typeof(SaveManager).Assembly.GetType("Lev" + i + "select")), lv);
            Fill(map.AddComponent<MiniCam>(), lv);
            Fill(l.Truck = l.Car.AddComponent<Dot_Truck_Controller>(), lv);
            Fill(l.Car.AddComponent<Diecoll>(), lv);
            Fill(l.Goal.AddComponent(i == 0 ? typeof(Level0win) : i == 10 ? typeof(Level10win) : typeof(Level1win)), lv);
            Fill(l.Rig.AddComponent<CamRot>(), lv);
            s.Levels.Add(l);
        }
        // A zero-length first frame: scripts on shown objects get Awake, Start and Update while
        // the hidden level roots wait; the clock stays at 0 and frameCount becomes 1.
        Engine.Frame(0);
        return s;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    GameObject Button(string name, GameObject parent, bool active)
    {
        GameObject button = Make(name, parent, active);
        Buttons.Add(button);
        return button;
    }

    // A pair of wheels, each a WheelCollider with its mesh: the front pair steers, the rear one has the motor.
    static Dot_Truck Pair(GameObject car, bool front)
    {
        WheelCollider Wheel() => Make("Wheel", car).AddComponent<WheelCollider>();
        return new Dot_Truck
        {
            leftWheel = Wheel(), leftWheelMesh = Make("WheelMesh", car),
            rightWheel = Wheel(), rightWheelMesh = Make("WheelMesh", car),
            steering = front, motor = !front,
        };
    }

    // Sets the script's public fields by name, as Unity does from the scene file; LevNselect's level is TheLevel.
    static void Fill(Component script, Dictionary<string, object> values)
    {
        // GetFields() gives public fields, static ones too. A field whose name starts with Level
        // takes TheLevel, even if its own name is a key; a value of another type makes SetValue
        // throw.
        foreach (var f in script.GetType().GetFields())
            if (values.TryGetValue(f.Name.StartsWith("Level") ? "TheLevel" : f.Name, out object value))
                f.SetValue(script, value);
    }

    Level Played => Levels.FirstOrDefault(l => l.Root.activeSelf);

    /// <summary>
    /// Words are applied before the frame, so its Update sees a press: SetButtonDown stores the
    /// current frameCount, which Engine.Frame raises only after the Updates. Axes keep their value
    /// in later lines until set again.
    /// </summary>
    public string Play(string line)
    {
        var said = new List<string>();
        Level level = Played;
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // car+goal gives car and goal, and Vertical=0.5 gives Vertical and 0.5; a word with
            // two signs has three parts and falls through to the button check.
            string[] parts = word.Split('=', '+');
            // With no level played, at and contact words are reported rather than reaching the
            // null level; axis words still apply.
            if (parts.Length == 2 && level == null && (parts[0] == "at" || word.Contains('+')))
                said.Add($"{word}: no level is played");
            else if (parts[0] == "at" && parts.Length == 2)
            {
                float[] p = parts[1].Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                level.Car.transform.position = new Vector3(p[0], p[1], p[2]);
            }
            else if (word.Contains('=') && parts.Length == 2)
                CrossPlatformInputManager.SetAxis(parts[0], float.Parse(parts[1], CultureInfo.InvariantCulture));
            else if (word.Contains('+') && parts.Length == 2)
            {
                GameObject a = Part(level, parts[0]), b = Part(level, parts[1]);
                if (a == null || b == null) said.Add($"{word}: touch two of car, goal, obstacle");
                else
                {
                    // Both ways, a first, so each side's scripts get the other's collider.
                    a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
                    b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
                }
            }
            else if (word == "reset")
                SaveManager.Instance.ResetSave();
            else if (Buttons.Any(b => b.name == word && b.activeInHierarchy))
                CrossPlatformInputManager.SetButtonDown(word);
            else
                said.Add($"{word}: not on screen, can't be pressed");
        }
        // The clock moves after scripts and due routines have run, so a routine waiting 1 s
        // resumes two lines after the one that started it.
        Engine.Frame(0.5f);
        return string.Concat(said.Select(x => x + " | ")) + Status();
    }

    static GameObject Part(Level l, string name) =>
        name == "car" ? l.Car : name == "goal" ? l.Goal : name == "obstacle" ? l.Obstacle : null;

    public string Status()
    {
        string Shown(GameObject o) => o.activeInHierarchy ? "shown" : "hidden";
        string line = $"menu {Shown(Menu)} | menu camera {Shown(MenuCam)} | overlay {Shown(Overlay)}";
        Level l = Played;
        if (l != null)
        {
            line += $" | level {Levels.IndexOf(l)} | HUD {Shown(l.Hud)} | car at {l.Car.transform.position}";
            foreach (Dot_Truck p in l.Truck.truck_Infos)
                line += $" | {(p.steering ? "front" : "rear")} wheels: motor {p.leftWheel.motorTorque} steer {p.leftWheel.steerAngle}"
                    + $" brake {p.leftWheel.brakeTorque} mesh y {p.leftWheelMesh.transform.rotation.eulerAngles.y}";
            line += $" | camera y {l.Rig.transform.rotation.eulerAngles.y} | minimap alpha {l.Minimap.color.a}";
        }
        line += $" | title \"{Title.text}\" | messages \"{Message.text}\" \"{Message2.text}\"";
        line += $" | sounds [{string.Join(" ", Sounds.Where(x => x.Value.isPlaying).Select(x => x.Key))}]";
        // Substring(5) drops Level and leaves the number; checking activeSelf keeps unlocked
        // buttons listed while a level hides the menu.
        return line + $" | level buttons [{string.Join(" ", Buttons.Where(b => b.name.StartsWith("Level") && b.activeSelf).Select(b => b.name.Substring(5)))}]";
    }
}
