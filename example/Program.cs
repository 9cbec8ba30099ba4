// The start: builds each stage's objects as its scene would hold them and plays the player's part
// from typed commands, one a line, until the input ends. What the player would see and hear is the
// engine stand-in's log.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Runs until standard input ends and ReadLine gives null. No objects exist before the first ball
// or car command, so a command that names an object only prints an unknown-name line until then.
for (string line; (line = Console.ReadLine()) != null;)
    Commands.Do(line);

public static class Stages
{
    /// <summary>
    /// Each new GameObject adds itself to Engine.objects, so Make must run after the stage's
    /// Engine.Load or the object would be cleared away with the old scene. A hidden object gets no
    /// Awake, Start or Update until something shows it, and a null parent leaves it at the root.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name) { tag = tag, active = active };
        o.transform.parent = parent?.transform;
        return o;
    }

    /// <summary>
    /// The screen size must be set before the first frame, because GameButton's Awake divides it by
    /// 800 by 480 only once: 1280 by 720 gives a scale of 1.6 by 1.5. Level1.level chooses which
    /// unlock flag a win sets; the tests expect level 3 to set level4go.
    /// </summary>
    static void Load(int level)
    {
        Engine.Load();
        Screen.width = 1280;
        Screen.height = 720;
        Level1.level = level;
    }

    /// <summary>The rolling stage: the orc ball, two keys, the door, the goal, the bomb and the scenery.</summary>
    public static void Ball(int level)
    {
        Load(level);
        var goal = Make("Goal", "Goal");
        goal.AddComponent<Collider>();
        goal.transform.position = new Vector3(0, 0, 20);
        // Starts hidden, so its BombClear gets no Awake or Start until the explosion is shown. The
        // bomb test then expects this object to be destroyed within about three seconds.
        var explosion = Make("Explosion", active: false);
        explosion.AddComponent<BombClear>();
        var ball = Make("Ball", "Player");
        var b = ball.AddComponent<Ball>();
        b.WinObject = Make("WinPanel", active: false);
        b.LoseObject = Make("LosePanel", active: false);
        b.TimeOverObject = Make("TimeOverPanel", active: false);
        b.WoSound = new AudioClip("WoSound");
        b.AHSound = new AudioClip("AHSound");
        b.BoSound = new AudioClip("BoSound");
        b.NoSound = new AudioClip("NoSound");
        b.Button1Pos = new Vector2(400, 40);
        b.Button1Size = new Vector2(120, 60);
        var move = ball.AddComponent<Move>();
        move.GoalT = goal.transform;
        move.BombOb = explosion;
        move.CoSound = new AudioClip("CoSound");
        move.BowSound = new AudioClip("BowSound");
        ball.AddComponent<Animation>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<Rigidbody>();
        // A trigger contact needs an enabled Collider on both objects. Without this one, the touch
        // command would reach none of the ball's scripts.
        ball.AddComponent<Collider>();
        foreach (var name in new[] { "Key1", "Key2" })
        {
            var key = Make(name, "Key");
            key.AddComponent<Key>();
            key.AddComponent<Collider>();
        }
        var door = Make("Door");
        door.AddComponent<Door>().DSound = new AudioClip("DSound");
        door.AddComponent<Animation>();
        door.AddComponent<AudioSource>();
        Make("Bomb", "Bomb").AddComponent<Collider>();
        var orc = Make("Orc");
        orc.AddComponent<SleepingOrc>();
        // Placeholder clips last 1 s, so only a looping wrap mode keeps IsPlaying("orcsleep") true
        // past the first second, as the orc test checks.
        orc.AddComponent<Animation>().wrapMode = WrapMode.Loop;
        var line = Make("Line").AddComponent<Rline>();
        line.LineObject = Make("Laser");
        line.Times = 2;
        Make("Camera").AddComponent<DeadCam>().transform.position = new Vector3(0, 10, -10);
        Make("TimeBar").AddComponent<Hbar>().Seconds = 60;
        Make("GameStart").AddComponent<GameStart>();
    }

    /// <summary>The walking stage: the man, the car and its door, a rock, the pause button; one target stands in.</summary>
    public static void Car(int level)
    {
        Load(level);
        Make("LeftJoystick").AddComponent<Joystick>();
        var man = Make("Man", "Player");
        var an = man.AddComponent<An>();
        an.FowardGui = Make("FowardGui", active: false);
        an.Street = Make("Street", active: false);
        an.Gear = Make("Gear", active: false);
        an.ManC = Make("ManC");
        an.WinObject = Make("WinPanel", active: false);
        an.LoseObject = Make("LosePanel", active: false);
        an.TimeOverObject = Make("TimeOverPanel", active: false);
        an.WoSound = new AudioClip("WoSound");
        an.BoSound = new AudioClip("BoSound");
        an.NoSound = new AudioClip("NoSound");
        an.StartSkin = new GUISkin();
        an.StartSkin2 = new GUISkin();
        an.RunAnimSpeed = 2;
        // Centered like the pause button: (700,400) less half of (160,100) gives (620,350), and
        // the 1.6 by 1.5 scale makes that the (992,525,256,150) the tests expect of the get-in
        // button.
        an.Button1Pos = new Vector2(700, 400);
        an.Button1Size = new Vector2(160, 100);
        man.AddComponent<Animation>();
        man.AddComponent<AudioSource>();
        man.AddComponent<Collider>();
        var car = Make("Car");
        var change = car.AddComponent<CarChange>();
        change.Car01 = Make("Car01", parent: car);
        change.Car02 = Make("Car02", parent: car);
        var door = Make("CarDoor", parent: car);
        door.AddComponent<Open>().DoorSound = new AudioClip("DoorSound");
        door.AddComponent<Animation>();
        door.AddComponent<AudioSource>();
        door.AddComponent<Collider>();
        var rock = Make("Rock");
        rock.AddComponent<Crack>();
        rock.AddComponent<Collider>();
        Make("TimeBar").AddComponent<Hbar>().Seconds = 60;
        Make("GameStart").AddComponent<GameStart>();
        // (760,40) less half of (60,60) gives (730,10), which is drawn at (1168,15,96,90) after
        // scaling.
        var pause = Make("Pause").AddComponent<GameButton>();
        pause.Button1Pos = new Vector2(760, 40);
        pause.Button1Size = new Vector2(60, 60);
        // Runs frame 0 now, so every script's Awake and Start happen before WinP is set below. The
        // ball stage gets its first frame only from the next wait.
        Engine.Frame();
        // The stage's targets are not part of this code: one stands in, reached with `reach`.
        An.WinP = 1;
    }
}

public static class Commands
{
    /// <summary>An object of the loaded scene by name, shown or hidden.</summary>
    public static GameObject Named(string name) =>
        Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("unknown name: " + name);

    /// <summary>Carries out one command; an unknown command or name is said and skipped.</summary>
    public static void Do(string line)
    {
        // A blank line splits to no words, so FirstOrDefault gives null and the line is skipped.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Numbers are read with the invariant culture, so 0.5 means the same in every locale. A
        // missing word throws IndexOutOfRangeException and a non-number throws FormatException;
        // both are caught below.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        int Level() => w.Length > 1 ? int.Parse(w[1]) : 1;
        try
        {
            switch (w.FirstOrDefault())
            {
                case null: break;
                case "ball": Stages.Ball(Level()); break;
                case "car": Stages.Car(Level()); break;
                // Runs whole 0.02 s frames: wait 3.02 rounds to 151 frames, while wait 0.01 gives
                // 0.5, which Math.Round takes to the even 0, so no frame runs.
                case "wait": Engine.Run(F(1)); break;
                case "tilt": Input.acceleration = new Vector3(F(1), F(2), 0); break;
                case "stick": Named("LeftJoystick").GetComponent<Joystick>().position = new Vector2(F(1), F(2)); break;
                // Held names form a set, so holding the same name twice changes nothing and a
                // single let releases it.
                case "hold": Input.held.Add(w[1]); break;
                case "let": Input.held.Remove(w[1]); break;
                case "tap": Engine.Tap(F(1), F(2)); break;
                case "touch": Engine.Touch(Named(w[1]), Named(w[2])); break;
                case "leave": Engine.Leave(Named(w[1]), Named(w[2])); break;
                case "reach": An.WinInt++; break;
                case "show":
                    var o = Named(w[1]);
                    Console.WriteLine($"{o.name} at {o.transform.position} {(o.activeInHierarchy ? "shown" : "hidden")}");
                    break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(e is ArgumentException ? e.Message : "cannot read: " + line);
        }
    }
}
