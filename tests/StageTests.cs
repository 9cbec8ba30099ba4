/*
 * Plays both stages through Commands.Do exactly as typed input would, then checks the log, which
 * objects are shown, and the scripts' static flags. Each test begins with a stage command, whose
 * Engine.Load empties the scene, the log and held input. Static game flags outlive that, so a test
 * that checks an unlock first sets that flag to 0. Timing rests on the fixed 0.02 s frame: wait
 * 3.02 runs 151 frames, which is just past GameStart's three-second delay.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing the stages do, then the rules they rest on, on the stages the example builds.</summary>
public class StageTests
{
    /// <summary>
    /// Each point lies inside its button: 1120,600 is within x 992 to 1248 and y 525 to 675, and
    /// 1216,60 is within x 1168 to 1264 and y 15 to 105.
    /// </summary>
    const string GetInPoint = "1120 600", PausePoint = "1216 60";
    /// <summary>
    /// Rects as GUI.Button logs them after the 1.6 by 1.5 scale: the pause rect comes from
    /// (730,10,60,60), and the get-in or exit rect from (620,350,160,100).
    /// </summary>
    const string PauseOnly = "buttons: (1168,15,96,90)", GetInAndPause = "buttons: (992,525,256,150) (1168,15,96,90)";

    static GameObject O(string name) => Commands.Named(name);
    static bool Shown(string name) => O(name).activeInHierarchy;
    static int Count(string line) => Engine.log.Count(l => l == line);
    /// <summary>
    /// Frame logs the buttons only when they change, so the last such line is the current set.
    /// </summary>
    static string Buttons => Engine.log.Last(l => l.StartsWith("buttons:"));
    static string Clip(string name) => O(name).GetComponent<Animation>().clip;
    static void Do(params string[] lines) { foreach (var line in lines) Commands.Do(line); }

    static void GetIn(string load = "car")
    {
        // The frame after the touch draws the get-in button, so the tap lands on it; the tap is
        // answered on the frame that follows.
        Do(load, "wait 3.02", "touch Man CarDoor", "wait 0.02", "tap " + GetInPoint, "wait 0.04");
    }

    [Fact]
    public void TiltPushesOnlyOncePlayHasStarted()
    {
        Do("ball", "tilt 0.2 -0.4", "wait 2");
        Assert.Equal(Vector3.zero, O("Ball").GetComponent<Rigidbody>().velocity);
        Do("wait 1.1");
        var v = O("Ball").GetComponent<Rigidbody>().velocity;
        Assert.True(v.x > 0 && v.y == 0);
        Assert.Equal(0.4f / 0.5f, v.x / v.z, 4);
    }

    [Fact]
    public void TiltIsCappedAtLengthOne()
    {
        Do("ball", "wait 3.02", "tilt 0.7 -0.9");
        var body = O("Ball").GetComponent<Rigidbody>();
        var before = body.velocity;
        Engine.Frame();
        // Undoes one frame's scaling, a divisor of 10 × 0.02 × 0.02 = 0.004. The tilt (0.7,-0.9)
        // has a length near 1.14, yet the push must come out at length 1.
        var push = new Vector3(body.velocity.x - before.x, 0, body.velocity.z - before.z) * (1 / (10 * Time.deltaTime * Time.deltaTime));
        Assert.Equal(1, Math.Sqrt(push.sqrMagnitude), 3);
        Assert.Equal(0.9f, push.x / push.z, 4);
    }

    [Fact]
    public void KeysAreCountedAndCollectedOnce()
    {
        Do("ball", "wait 0.02");
        Assert.StartsWith("buttons: 2/0(", Buttons);
        // Engine.Touch ignores a pair it already holds, so OnTriggerEnter fires only once.
        Do("touch Ball Key1", "touch Ball Key1", "wait 0.02");
        Assert.Equal(1, Ball.KeyOk);
        Assert.Equal(1, Count("Ball sound CoSound"));
        // Find misses objects that are hidden as well as ones that are destroyed.
        Assert.Null(GameObject.Find("Key1"));
        Assert.StartsWith("buttons: 2/1(", Buttons);
    }

    [Fact]
    public void DoorOpensOnceEveryKeyIsCollectedAndPlayHasStarted()
    {
        Do("ball", "wait 0.02", "touch Ball Key1", "wait 3.1");
        Assert.False(O("Door").GetComponent<Door>().DoorOpen);
        Do("touch Ball Key2", "wait 0.02");
        Assert.Equal("Door", Clip("Door"));
        Do("wait 2");
        Assert.Equal(1, Count("Door sound DSound"));
        Assert.Equal(1, Count("Door plays Door at speed 1"));
    }

    [Fact]
    public void GoalWinsOnceAndUnlocksTheNextStage()
    {
        // The flag is static and no Engine.Load clears it, so an earlier test may already have set
        // it.
        LoadStage.level4go = 0;
        Do("ball 3", "wait 3.02", "touch Ball Goal", "wait 0.04");
        Assert.Equal(O("Goal").transform.position, O("Ball").transform.position);
        Assert.True(Shown("WinPanel"));
        Assert.Equal("orcdie", Clip("Ball"));
        Assert.Equal(1, LoadStage.level4go);
        Assert.True(O("Ball").GetComponent<Rigidbody>().isKinematic);
        O("Ball").transform.position = Vector3.zero;
        // Leaving and touching again fires a fresh OnTriggerEnter. The ball staying at zero and a
        // single WoSound show that the goal is handled only once.
        Do("leave Ball Goal", "touch Ball Goal", "wait 1");
        Assert.Equal(Vector3.zero, O("Ball").transform.position);
        Assert.Equal(1, Count("Ball sound WoSound"));
    }

    [Fact]
    public void BombLosesOnceShakesTheCameraAndClearsTheExplosion()
    {
        Do("ball", "wait 3.02", "touch Ball Bomb", "wait 0.02");
        Assert.True(Shown("Explosion") && Shown("LosePanel"));
        Assert.Equal("orcdead", Clip("Ball"));
        Assert.NotEqual(0f, O("Camera").transform.position.x);
        Do("leave Ball Bomb", "touch Ball Bomb", "wait 3.02");
        Assert.Empty(Engine.objects.Where(o => o.name == "Explosion"));
        Assert.Equal(new Vector3(0, 10, -10), O("Camera").transform.position);
        Assert.False(DeadCam.ShotShock);
        Assert.Equal(1, Count("Ball sound BowSound"));
        Assert.Equal(1, Count("Ball sound AHSound"));
    }

    [Fact]
    public void TimeOverPutsTheOrcToSleepOnce()
    {
        Do("ball");
        // Set before the first frame. Hbar counts only once play starts at 3 s, so the one second
        // runs out near 4 s, inside the 4.1 s wait.
        O("TimeBar").GetComponent<Hbar>().Seconds = 1;
        Do("wait 4.1");
        Assert.True(Hbar.TimeOver && Shown("TimeOverPanel"));
        Assert.Equal("orcsleep", Clip("Ball"));
        Assert.Equal(new Vector3(340, 180, 0), O("Ball").transform.eulerAngles);
        Assert.True(O("Ball").GetComponent<Rigidbody>().isKinematic);
        Do("wait 1");
        Assert.Equal(1, Count("Ball sound NoSound"));
    }

    [Fact]
    public void TheOrcSleepsAndTheLaserBlinks()
    {
        Do("ball", "wait 1");
        Assert.True(O("Orc").GetComponent<Animation>().IsPlaying("orcsleep"));
        Assert.True(Shown("Laser"));
        Do("wait 1.1");
        Assert.False(Shown("Laser"));
        Do("wait 2");
        Assert.True(Shown("Laser"));
    }

    [Fact]
    public void TheStickWalksAndRunsOncePlayHasStarted()
    {
        Do("car", "stick 0 0.5", "wait 1");
        Assert.Equal("IDLE", Clip("Man"));
        Do("wait 2.1");
        Assert.Equal("Man plays RUN at speed 1", Engine.log.Last());
        Do("hold Run", "wait 0.02");
        Assert.Equal("Man plays RUN at speed 2", Engine.log.Last());
    }

    [Fact]
    public void TheStickHasADeadZoneRunsBackwardsAndIsIgnoredWhilePaused()
    {
        Do("car", "wait 3.02", "stick 0.2 -0.2", "wait 0.02");
        Assert.Equal("IDLE", Clip("Man"));
        Do("stick 0.21 0", "wait 0.02");
        Assert.Equal("RUN", Clip("Man"));
        Do("stick 0 -0.21", "wait 0.02");
        Assert.Equal(-1, O("Man").GetComponent<Animation>()["RUN"].speed);
        // The pause tap is answered on the next frame; after that, letting go of the stick must
        // leave the run clip in place.
        Do("tap " + PausePoint, "wait 0.02", "stick 0 0", "wait 0.02");
        Assert.True(GameButton.PauseOk);
        Assert.Equal("RUN", Clip("Man"));
    }

    [Fact]
    public void GettingInOpensTheDoorAndSwapsTheCar()
    {
        GetIn();
        Assert.Equal("Open", Clip("CarDoor"));
        Assert.Equal(1, Count("CarDoor sound DoorSound"));
        Assert.Equal("In", Clip("Man"));
        Assert.True(Shown("FowardGui") && Shown("Street") && Shown("Gear") && !Shown("ManC"));
        Assert.Equal(PauseOnly, Buttons);
        Do("wait 2");
        Assert.False(O("CarDoor").GetComponent<Collider>().enabled);
        Assert.Equal(GetInAndPause, Buttons);
        Do("wait 2.9");
        Assert.True(Shown("Car01"));
        Do("wait 0.1");
        Assert.True(Shown("Car02") && !Shown("Car01"));
    }

    [Fact]
    public void TheGetInButtonShowsOnlyInsideTheDoorsTrigger()
    {
        Do("car", "wait 3.02");
        Assert.Equal(PauseOnly, Buttons);
        Do("touch Man CarDoor", "wait 0.02");
        Assert.Equal(GetInAndPause, Buttons);
        // After leaving, the get-in button is no longer drawn, so nothing answers the tap at its
        // point.
        Do("leave Man CarDoor", "wait 0.02", "tap " + GetInPoint, "wait 0.02");
        Assert.Equal(PauseOnly, Buttons);
        Assert.False(An.GetCar);
    }

    [Fact]
    public void GettingOutBringsTheManBack()
    {
        GetIn();
        Do("wait 5", "tap " + GetInPoint, "wait 0.06");
        Assert.True(O("CarDoor").GetComponent<Collider>().enabled);
        Assert.Equal("Open", Clip("CarDoor"));
        Assert.True(Shown("Car01") && !Shown("Car02") && Shown("ManC") && !Shown("FowardGui"));
        Assert.Equal("Out", Clip("Man"));
        Do("wait 1.9");
        Assert.Equal(2, Count("CarDoor sound DoorSound"));
        Assert.Equal(PauseOnly, Buttons);
        Do("wait 0.1");
        Assert.Equal(GetInAndPause, Buttons);
        // In again and out on the first frame the exit button answers: the trigger and the first car stay.
        Do("tap " + GetInPoint, "wait 2", "tap " + GetInPoint, "wait 3.1");
        Assert.True(O("CarDoor").GetComponent<Collider>().enabled);
        Assert.True(Shown("Car01") && !Shown("Car02"));
    }

    [Fact]
    public void ReachingTheTargetsWins()
    {
        LoadStage.level8go = 0;
        // Level 7, so a win must set level8go.
        GetIn("car 7");
        Do("reach", "wait 0.04");
        Assert.True(Shown("WinPanel"));
        Assert.Equal(1, LoadStage.level8go);
        Assert.False(An.GetCar || An.OutOk || An.OpenD);
        Do("wait 2.1");
        Assert.Equal(0.1f, O("Man").transform.position.y);
        Assert.Equal("Win", Clip("Man"));
        Assert.Equal(1, Count("Man sound WoSound"));
    }

    [Fact]
    public void TheCrackLosesThreeSecondsLater()
    {
        // Crack sets its flag at the touch, but the lose panel must still be hidden 2.9 s later
        // and shown by 3.1 s.
        Do("car", "wait 3.02", "touch Man CarDoor", "touch Man Rock", "wait 2.9");
        Assert.False(Shown("LosePanel"));
        Do("wait 0.2");
        Assert.True(Shown("LosePanel"));
        Do("wait 1");
        Assert.Equal(1, Count("Man sound BoSound"));
        Assert.Equal(PauseOnly, Buttons);
    }

    [Fact]
    public void TimeOverOnTheWalkingStage()
    {
        Do("car", "touch Man CarDoor");
        O("TimeBar").GetComponent<Hbar>().Seconds = 1;
        Do("wait 4.1");
        Assert.True(Shown("TimeOverPanel"));
        Do("wait 1");
        Assert.Equal(1, Count("Man sound NoSound"));
        Assert.Equal(PauseOnly, Buttons);
    }

    [Fact]
    public void EachStageUnlocksTheNextUpToForty()
    {
        Do("car");
        // The Ball made here joins the car scene's objects but never gets a frame; only its
        // LevelGo runs, beside the man's An.
        foreach (Action levelGo in new Action[] { O("Man").GetComponent<An>().LevelGo, new GameObject("Ball").AddComponent<Ball>().LevelGo })
        {
            var flags = typeof(LoadStage).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            foreach (var f in flags) f.SetValue(null, 0);
            Level1.level = 1;
            levelGo();
            Level1.level = 39;
            levelGo();
            Level1.level = 40;
            levelGo();
            // Level 40 has no next flag, so only level2go and level40go may be set.
            Assert.Equal(new[] { "level2go", "level40go" }, flags.Where(f => (int)f.GetValue(null) == 1).Select(f => f.Name));
        }
    }
}
