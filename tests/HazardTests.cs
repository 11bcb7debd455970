// Level parts: killers, switcher and door, the rest, gems.
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

/// <summary>
/// Each test builds only the parts it needs as bare scene objects and drives them by sending the
/// trigger and collision messages directly, then checks velocities, names, sounds and animation
/// clips.
/// </summary>
public class HazardTests : GameTest
{
    /// <summary>
    /// Makes a live ball from the named "Ball" prefab (tag "Ball", a rigidbody, a sphere collider
    /// of radius 10, then a sprite, an AudioSource and the Ball component in that order), placed at
    /// (x, y, 0) and moving at (vx, vy).
    /// </summary>
    static GameObject NewBall(float x, float y, float vx = 0, float vy = 0)
    {
        var prefab = Engine.Prefab("Ball", go => { go.tag = "Ball"; go.AddComponent<Rigidbody>(); go.AddComponent<SphereCollider>().radius = 10; });
        foreach (var t in new[] { typeof(tk2dSprite), typeof(AudioSource), typeof(Ball) }) prefab.AddComponent(t);
        var ball = Object.Instantiate(prefab, V(x, y), Quaternion.identity);
        Rb(ball).velocity = V(vx, vy);
        return ball;
    }

    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);
    static Quaternion Turn(float deg) => Quaternion.AngleAxis(deg, Vector3.forward);
    static Collider C(GameObject go) => go.GetComponent<Collider>();
    static Rigidbody Rb(GameObject go) => go.GetComponent<Rigidbody>();
    static T Get<T>(GameObject go) => go.GetComponent<T>();
    static Vector3 Vel(GameObject go) => Rb(go).velocity;
    static Vector3 Pos(GameObject go) => go.transform.position;
    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Calls the part's OnTriggerEnter, OnTriggerStay or OnTriggerExit straight away with the
    /// ball's collider, so no physics step is needed for it to fire.
    /// </summary>
    static void On(GameObject part, string trigger, GameObject ball) => part.SendMessage("OnTrigger" + trigger, C(ball));
    /// <summary>
    /// Same for OnCollision handlers; the Collision carries one contact at point with normal, both
    /// zero unless given, which decides where spawned sparks and explosions appear.
    /// </summary>
    static void Hit(GameObject part, string contact, GameObject ball, Vector3 point = default, Vector3 normal = default)
        => part.SendMessage("OnCollision" + contact, new Collision(C(ball), new ContactPoint(point, normal)));
    /// <summary>
    /// Clip names of every AudioSource on the sound manager object, used as the list of sounds
    /// played so far; each test starts on a fresh engine, so the list starts empty.
    /// </summary>
    static string[] Played() => SoundManager.GetInstance().GetComponents<AudioSource>().Select(a => a.clip.name).ToArray();
    /// <summary>
    /// A named prefab with an animated sprite and T, used for sparks and explosions whose current
    /// clip the tests read.
    /// </summary>
    static GameObject Anim<T>(string name) where T : Component
        => Engine.Prefab(name, go => { go.AddComponent<tk2dAnimatedSprite>(); go.AddComponent<T>(); });
    static string Clip(GameObject go) => Get<tk2dAnimatedSprite>(go).CurrentClip.name;
    static bool Playing(GameObject go) => Get<AudioSource>(go).isPlaying;
    /// <summary>
    /// Gives the part's AudioSource a real clip so Playing can show whether the part started it.
    /// </summary>
    static void Sound(GameObject go) => Get<AudioSource>(go).clip = Resources.Load<AudioClip>("Sounds/win");
    /// <summary>
    /// Vectors match when they differ by less than 0.05 in length; a failure prints the actual
    /// vector.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => True((expected - actual).magnitude < 0.05f, actual.ToString());
    static bool Ignored(GameObject a, GameObject b) => Physics.GetIgnoreCollision(C(a), C(b));

    [Fact]
    public void LaserStretchesToTheBallAndKillsIt()
    {
        // The laser is at the origin and the ball at y 100 with radius 10, so one frame must
        // stretch the sliced sprite to 90, the ball's lower edge, and put the spark there at z -3.
        var laser = Make("Laser", typeof(tk2dSlicedSprite), typeof(Laser));
        Get<Laser>(laser).iskraPrefab = Anim<Iskra>("Iskra");
        var ball = NewBall(0, 100);
        Frames(1);
        Equal(90f, Get<tk2dSlicedSprite>(laser).dimensions.y, 3);
        Equal("DeadBall", ball.name);
        Contains("ball_dead_laser", Played());
        var spark = Find("Iskra(Clone)");
        Near(V(0, 90, -3), Pos(spark));
        // Nine more frames are enough for the spark to destroy itself.
        Frames(9);
        True(spark == null);
    }

    [Fact]
    public void BoltAndSawKillWithASparkAndTheBoltFadesWhenOff()
    {
        var bolt = Make("Lighting", typeof(BoxCollider), typeof(tk2dSprite), typeof(Lighting));
        var saw = Make("Pila", typeof(Pila));
        Get<Lighting>(bolt).iskraPrefab = Get<Pila>(saw).iskraPrefab = Anim<Iskra>("Iskra");
        // Three ways to die: inside is already in the bolt's trigger, hit strikes the bolt moving
        // left with a contact at (40, 0), cut touches the saw with a contact at (0, 50).
        GameObject inside = NewBall(0, 0), hit = NewBall(50, 0, -100), cut = NewBall(0, 60);
        On(bolt, "Enter", inside);
        Hit(bolt, "Enter", hit, V(40, 0), Vector3.right);
        Hit(saw, "Enter", cut, V(0, 50), Vector3.down);
        // Three deaths but two entries: both bolt deaths show up as a single ball_dead_laser
        // source, the saw death as ball_dead_saw.
        Equal(new[] { "ball_dead_laser", "ball_dead_saw" }, Played());
        Frames(1);
        // The ball caught inside the trigger is destroyed outright, while the two struck balls
        // remain as "DeadBall"; their sparks sit at the contact points in the order the hits were
        // sent.
        True(inside == null && hit.name == "DeadBall" && cut.name == "DeadBall");
        var sparks = Object.FindObjectsOfType<Iskra>().Select(i => i.transform.position).ToArray();
        Near(V(40, 0, -3), sparks[0]);
        Near(V(0, 50, -3), sparks[1]);
        // Switched off, the bolt kills no more, turns its collider into a trigger, fades its
        // sprite to alpha 0 within 30 frames and destroys itself within the 31 after that.
        Get<Lighting>(bolt).MyEnable(false);
        var late = NewBall(0, 0);
        On(bolt, "Enter", late);
        Frames(30);
        True(late != null && bolt != null && C(bolt).isTrigger);
        Equal(0f, Get<tk2dSprite>(bolt).color.a);
        Frames(31);
        True(bolt == null);
    }

    [Fact]
    public void CannonFiresYadrosIgnoredUntilTheTrigger()
    {
        var cannon = Make("Cannon", typeof(BoxCollider), typeof(tk2dAnimatedSprite), typeof(Cannon));
        // A -90° turn about z points the cannon's up axis along +x, so the shot is expected to fly
        // at (1000, 0).
        cannon.transform.rotation = Turn(-90);
        var c = Get<Cannon>(cannon);
        c.thePrefab = Engine.Prefab("Yadro", go => { go.AddComponent<Rigidbody>(); go.AddComponent<SphereCollider>(); go.AddComponent<Yadro>(); });
        // The first shot comes once nextFire has passed and then one every fireDelay; the first 31
        // frames give one shot and the 60 after them one more, two in all.
        c.nextFire = 0.5f; c.fireDelay = 1f;
        Child(cannon, "YadroPoint").transform.localPosition = V(0, 40);
        var trigger = Child(cannon, "Trigger", typeof(CannonTrigger));
        Frames(31);
        var shot = Find("Yadro(Clone)");
        Near(V(1000, 0), Vel(shot));
        // The cannon and its own shot ignore each other until the shot leaves the child trigger,
        // after which they collide again.
        True(Ignored(cannon, shot));
        Equal("Fire", Clip(cannon));
        Contains("CannonShoot", Played());
        On(trigger, "Exit", shot);
        False(Ignored(cannon, shot));
        Frames(60);
        Equal(2, Object.FindObjectsOfType<Yadro>().Length);
    }

    [Fact]
    public void YadroBlowsUpWithATouchedBall()
    {
        var boom = Anim<Explosion>("Explosion");
        var prefab = Engine.Prefab("Yadro", go => { go.AddComponent<Rigidbody>(); go.AddComponent<SphereCollider>(); go.AddComponent<Yadro>().explosion = boom; });
        GameObject shot = Object.Instantiate(prefab), ball = NewBall(20, 0);
        // A Yadro reacts on collision exit: the touched ball is marked dead at once, ball and shot
        // are gone a frame later, and an explosion playing "Explose" appears at the contact point
        // and is gone after eight more frames.
        Hit(shot, "Exit", ball, V(10, 0));
        True(Get<Ball>(ball).dead);
        Frames(1);
        True(ball == null && shot == null);
        var e = Find("Explosion(Clone)");
        Near(V(10, 0), Pos(e));
        Equal("Explose", Clip(e));
        Frames(8);
        True(e == null);
        // Against a plain wall the shot still blows up, here at its own position (100, 50), and
        // the wall is left in place.
        var wall = Make("Wall", typeof(BoxCollider));
        shot = Object.Instantiate(prefab, V(100, 50), Quaternion.identity);
        shot.SendMessage("OnCollisionExit", new Collision(C(wall)));
        Frames(1);
        True(shot == null && wall != null);
        Near(V(100, 50), Pos(Find("Explosion(Clone)")));
    }

    [Fact]
    public void SwitcherOnceStopsBoltsAndLasersAndOpensDoors()
    {
        var sw = Make("Switcher", typeof(AudioSource), typeof(tk2dAnimatedSprite), typeof(Switcher));
        var bolt = Make("Lighting", typeof(BoxCollider), typeof(tk2dSprite), typeof(Lighting));
        GameObject laser = Make("Laser", typeof(Laser)), gear = Make("DoorGear", typeof(DoorGear));
        var door = Make("Door", typeof(tk2dSprite), typeof(AudioSource), typeof(Door));
        // The switcher's object list mixes a bolt, a laser, a door gear and a door; the gear
        // starts off, and the door's looping clip lets the test see the door's sound start and
        // stop.
        Get<DoorGear>(gear).myEnabled = false;
        Get<Door>(door).gear = gear;
        Get<Switcher>(sw).objects = new[] { bolt, laser, gear, door };
        Sound(door);
        Get<AudioSource>(door).loop = true;
        var tumbler = Get<tk2dSprite>(sw);
        // The tumbler starts on "TumblerOff"; ids come from the shared collection, so asking by
        // name again returns the same id for comparison.
        tumbler.spriteId = tumbler.GetSpriteIdByName("TumblerOff");
        Frames(1);
        var ball = NewBall(0, -20);
        // The first ball hit flips the tumbler to "TumblerOn", plays "Off", turns the bolt's
        // collider into a trigger, starts the door's sound and enables gear and door.
        Hit(sw, "Enter", ball);
        Equal(tumbler.GetSpriteIdByName("TumblerOn"), tumbler.spriteId);
        Equal("Off", Clip(sw));
        True(Playing(door) && C(bolt).isTrigger);
        True(Get<DoorGear>(gear).myEnabled && Get<Door>(door).myEnabled);
        // With the tumbler set back by hand, a second hit leaves it off: the switcher acts only
        // once.
        tumbler.spriteId = tumbler.GetSpriteIdByName("TumblerOff");
        Hit(sw, "Enter", ball);
        Equal(tumbler.GetSpriteIdByName("TumblerOff"), tumbler.spriteId);
        Frames(1);
        True(laser == null);
        // After 125 more frames the door has risen to y 100 to 101 and shows "Door2", and door,
        // gear and the door's sound have all stopped.
        Frames(125);
        InRange(Pos(door).y, 100f, 101f);
        Equal(tumbler.GetSpriteIdByName("Door2"), Get<tk2dSprite>(door).spriteId);
        False(Get<Door>(door).myEnabled || Get<DoorGear>(gear).myEnabled || Playing(door));
    }

    [Fact]
    public void FanZoneBlowsAlongTheFanUpAxisUntilOff()
    {
        var fan = Make("Fan", typeof(tk2dAnimatedSprite), typeof(Fan));
        // A +90° turn points the fan's up axis along -x, so one stay in the zone gives a still
        // ball (-30, 0).
        fan.transform.rotation = Turn(90);
        GameObject zone = Child(fan, "FanZone", typeof(BoxCollider), typeof(FanZone)), ball = NewBall(0, 0);
        Frames(1);
        Equal("Enabled", Clip(fan));
        On(zone, "Enter", ball);
        // Enter sets the ball's wind flag and Exit clears it; switching the fan off with a ball
        // inside also clears it, disables the zone's collider and plays "Disabled".
        True(Get<Ball>(ball).wind);
        On(zone, "Stay", ball);
        Near(V(-30, 0), Vel(ball));
        On(zone, "Exit", ball);
        False(Get<Ball>(ball).wind);
        On(zone, "Enter", ball);
        Get<Fan>(fan).MyEnable(false);
        Equal("Disabled", Clip(fan));
        False(C(zone).enabled || Get<Ball>(ball).wind);
    }

    [Fact]
    public void SpringThrowsTheBallAt1400()
    {
        var spring = Make("Spring", typeof(tk2dAnimatedSprite), typeof(AudioSource), typeof(Spring));
        Sound(spring);
        // The ball moves at (300, 400), speed 500; the spring keeps the direction and sets the
        // speed to 1400: (0.6, 0.8) × 1400 = (840, 1120).
        var ball = NewBall(0, 0, 300, 400);
        Hit(spring, "Exit", ball);
        Near(V(840, 1120), Vel(ball));
        Equal("Jump", Clip(spring));
        True(Playing(spring));
    }

    [Fact]
    public void SandSlowsAndLeavesTracks()
    {
        GameObject sand = Make("Sand", typeof(Sand)), ball = NewBall(0, 0, 600);
        Get<Ball>(ball).sandStep = Engine.Prefab("SandStep", go => go.AddComponent<tk2dSprite>());
        Frames(1);
        ball.SendMessage("OnTriggerExit", C(Make("Starter", typeof(BoxCollider))));
        On(sand, "Enter", ball);
        True(Get<Ball>(ball).onSand);
        // One enter and thirty stays, one frame apart; the speed is expected at 600 × 0.9998^(20 ×
        // 31) within 1, with three to six sand-step sprites left behind.
        for (int i = 0; i < 30; i++) { Frames(1); On(sand, "Stay", ball); }
        Equal(600f * Mathf.Pow(0.9998f, 20 * 31), Vel(ball).x, 1);
        InRange(Object.FindObjectsOfType<tk2dSprite>().Count(s => s.name == "SandStep(Clone)"), 3, 6);
        On(sand, "Exit", ball);
        False(Get<Ball>(ball).onSand);
    }

    [Fact]
    public void IceBreaksAndItsPiecesGo()
    {
        var ice = Make("Ice", typeof(Ice));
        ice.transform.position = V(10, 20);
        Get<Ice>(ice).thePrefab = Engine.Prefab("IceWater", go => { go.AddComponent<tk2dSprite>(); go.AddComponent<IceWater>(); });
        Get<Ice>(ice).iceBall = Engine.Prefab("BallForIce", go => { go.AddComponent<Rigidbody>(); go.AddComponent<BallForIce>(); });
        // A loose ice piece moving at 300 is already in the scene when the ice breaks.
        var piece = Make("IcePiace", typeof(Rigidbody), typeof(SphereCollider), typeof(tk2dSprite), typeof(IcePiace));
        Rb(piece).velocity = V(300, 0);
        var ball = NewBall(0, 0, 200);
        // A ball hitting the ice spawns water at the ice's position (10, 20) and a BallForIce
        // moving at the ball's reversed velocity (-200, 0); the ice is gone a frame after the
        // ball's exit.
        Hit(ice, "Enter", ball);
        GameObject w = Find("IceWater(Clone)"), s = Find("BallForIce(Clone)");
        Near(V(10, 20), Pos(w));
        Near(V(-200, 0), Vel(s));
        Hit(ice, "Exit", ball);
        Frames(1);
        True(ice == null);
        // The break sets the piece's speed to 100; once slowed to 5, within 30 frames the
        // BallForIce is gone and the piece has lost its rigidbody and collider.
        Equal(100f, Vel(piece).magnitude, 2);
        Rb(piece).velocity = V(5, 0);
        Frames(30);
        True(s == null && Rb(piece) == null && C(piece) == null);
        Frames(105);
        // After 105 more frames the water sprite is at scale 10; the piece goes within the next
        // 110 frames while the water stays, and the water within 175 more.
        Equal(10f, Get<tk2dSprite>(w).scale.x);
        Frames(110);
        True(piece == null && w != null);
        Frames(175);
        True(w == null);
    }

    [Fact]
    public void TeleportPullsShrinksAndEjects()
    {
        var exit = Make("Exit", typeof(BoxCollider));
        exit.transform.position = V(500, 0);
        exit.transform.rotation = Turn(90);
        var exitTrigger = Child(exit, "ExitTrigger", typeof(AudioSource), typeof(TeleportExit));
        var enter = Make("Enter", typeof(AudioSource), typeof(TeleportEnter));
        // The enter pad pulls the ball with a spawned "LunkaRotateObject" whose spring joint is
        // connected to it, at an expected spring strength of 200.
        Get<TeleportEnter>(enter).exit = exit;
        Get<TeleportEnter>(enter).thePrefab = Engine.Prefab("LunkaRotateObject", go => go.AddComponent<SpringJoint>());
        var ball = NewBall(64, 0, 200);
        On(enter, "Enter", ball);
        var joint = Find("LunkaRotateObject(Clone)");
        Same(Rb(ball), Get<SpringJoint>(joint).connectedBody);
        Equal(200f, Get<SpringJoint>(joint).spring, 3);
        On(enter, "Stay", ball);
        // A stay at x 64 shrinks the ball's sprite to 0.625; once the ball is at x 10, the next
        // stay moves it to the exit at (500, 0), throws it at (0, 1400), renames it
        // "TeleportedBall" and makes it ignore the exit's collider.
        Equal(0.625f, Get<tk2dSprite>(ball).scale.x, 3);
        ball.transform.position = V(10, 0);
        On(enter, "Stay", ball);
        Near(V(500, 0), Pos(ball));
        Near(V(0, 1400), Vel(ball));
        Equal("TeleportedBall", ball.name);
        True(Ignored(ball, exit));
        Frames(1);
        // The joint object is gone a frame later; leaving the exit trigger restores the ball's
        // name and its collisions with the exit.
        True(joint == null);
        On(exitTrigger, "Exit", ball);
        Equal("Ball(Clone)", ball.name);
        False(Ignored(ball, exit));
    }

    [Fact]
    public void TrubaPassesTheBallToTheOtherEnd()
    {
        var pipe = Make("Truba", typeof(BoxCollider));
        GameObject a = Child(pipe, "A", typeof(TrubaTrigger)), b = Child(pipe, "B", typeof(TrubaTrigger));
        b.transform.position = V(500, 0);
        b.transform.rotation = Turn(90);
        Get<TrubaTrigger>(a).otherTrigger = b;
        Get<TrubaTrigger>(b).otherTrigger = a;
        var ball = NewBall(100, 0, 0, 50);
        // Entering end A turns the ball's (0, 50) into (-50.5, 0), makes the pipe ignore it and
        // plays "TeleportIn".
        On(a, "Enter", ball);
        Near(V(-50.5f, 0), Vel(ball));
        True(Ignored(pipe, ball));
        Contains("TeleportIn", Played());
        ball.transform.position = V(20, 0, -2);
        // A stay in A moves the ball to B's position, keeping its z of -2; a stay in B then throws
        // it at (0, 1400).
        On(a, "Stay", ball);
        Near(V(500, 0, -2), Pos(ball));
        On(b, "Stay", ball);
        Near(V(0, 1400), Vel(ball));
        // The pipe keeps ignoring the ball after it leaves A and collides with it again only once
        // it leaves B.
        On(a, "Exit", ball);
        True(Ignored(pipe, ball));
        On(b, "Exit", ball);
        False(Ignored(pipe, ball));
    }

    [Fact]
    public void CorrectorsSnapOnlyBallsWithinTheirAngle()
    {
        var dc = Make("DirectionCorrector", typeof(DirectionCorrector));
        var pc = Make("PathCorrector", typeof(PathCorrector));
        Get<DirectionCorrector>(dc).difAngle = Get<PathCorrector>(pc).difAngle = 5;
        Get<PathCorrector>(pc).targetPosition = V(100, 100);
        // Balls 0 and 1 go to the direction corrector, 2 and 3 to the path corrector aimed at
        // (100, 100), all with a 5° window. Ball 0 (10, -200) is 2.9° off straight down, so it is
        // snapped to (0, -√40100) at the same speed; ball 1 (100, -200) is 26.6° off and
        // unchanged. Ball 2 (200, 190) is 1.5° off the 45° line to the target and is turned onto
        // it at the same speed; ball 3 is 45° off and unchanged.
        GameObject[] balls = { NewBall(0, 0, 10, -200), NewBall(0, 0, 100, -200), NewBall(0, 0, 200, 190), NewBall(0, 0, 200, 0) };
        for (int i = 0; i < 4; i++) On(i < 2 ? dc : pc, "Enter", balls[i]);
        Vector3[] expected = { V(0, -Mathf.Sqrt(40100)), V(100, -200), V(1, 1).normalized * V(200, 190).magnitude, V(200, 0) };
        for (int i = 0; i < 4; i++) Near(expected[i], Vel(balls[i]));
    }

    [Fact]
    public void CarFreesABallInLunka()
    {
        GameObject car = Make("Car", typeof(Car)), rot = Make("LunkaRotateObject(Clone)"), ball = NewBall(0, 0);
        // A ball not named "BallInLunka" leaves the "LunkaRotateObject(Clone)" alone; one with
        // that name is renamed "Ball", and that object is destroyed a frame later.
        Hit(car, "Enter", ball);
        Frames(1);
        True(rot != null);
        ball.name = "BallInLunka";
        Hit(car, "Enter", ball);
        Equal("Ball", ball.name);
        Frames(1);
        True(rot == null);
    }

    [Fact]
    public void KlaksaTakesABarrierOffOil()
    {
        var blot = Make("Klaksa", typeof(Klaksa));
        var barrier = Make("Barier1", typeof(Rigidbody), typeof(BoxCollider), typeof(barierOnOil));
        // After the exit the barrier keeps its speed of 100 over a 0.1-second step; after entering
        // the blot it drops to 100 × 0.99^5 over the same step.
        On(blot, "Exit", barrier);
        Rb(barrier).velocity = V(100, 0);
        Engine.Step(0.1f);
        Equal(100f, Vel(barrier).x, 3);
        On(blot, "Enter", barrier);
        Engine.Step(0.1f);
        Equal(100f * Mathf.Pow(0.99f, 5), Vel(barrier).x, 2);
    }

    [Fact]
    public void WakeUpperWakesSleepingBalls()
    {
        // With a 0.45-second timeout the ball may sleep through four 0.1-second steps and is woken
        // on the fifth, at 0.5 seconds.
        Get<wakeUpper>(Make("wakeUpper", typeof(wakeUpper))).sleepTimeout = 0.45f;
        var ball = NewBall(0, 0);
        for (int i = 0; i < 4; i++) Engine.Step(0.1f);
        True(Rb(ball).IsSleeping());
        Engine.Step(0.1f);
        False(Rb(ball).IsSleeping());
    }

    [Fact]
    public void HisSoundPlaysAClipWhenABallHits()
    {
        var wood = Make("Wood", typeof(hisSound));
        string[] names = { "BallHitWood", "BallHitBallSound" };
        Get<hisSound>(wood).clips = names.Select(n => Resources.Load<AudioClip>("Sounds/" + n)).ToArray();
        // A collision from a non-ball object plays nothing; a ball's collision plays exactly one
        // clip, taken from the clips array.
        Hit(wood, "Enter", Make("Wall", typeof(BoxCollider)));
        Empty(Played());
        Hit(wood, "Enter", NewBall(0, 0));
        Contains(Single(Played()), names);
    }

    [Fact]
    public void GemsSoundByHowManyAreLeftAndGo()
    {
        var gems = Enumerable.Range(0, 3).Select(i => Make("Diamond", typeof(DiamondScript))).ToArray();
        Frames(1);
        var ball = NewBall(0, 0);
        // Three gems touched, then the first again: sounds go "Diamond1" to "Diamond3" in touch
        // order, the repeat adds none, and the static count of gems left ends at 0.
        foreach (int i in new[] { 0, 1, 2, 0 }) On(gems[i], "Enter", ball);
        Equal(new[] { "Diamond1", "Diamond2", "Diamond3" }, Played());
        Equal(0, DiamondScript.count);
        float max = 0;
        // The touched gem peaks at scale 1.4 before it goes, and within 60 frames every gem is
        // destroyed.
        for (int f = 0; f < 60 && gems[0] != null; f++) { max = Mathf.Max(max, gems[0].transform.localScale.x); Frames(1); }
        Equal(1.4f, max, 3);
        True(gems.All(g => g == null));
    }
}
