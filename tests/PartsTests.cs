// Level parts: holes, magnets, carts on splines, movers.
using System.Linq;
using Type = System.Type;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
    /// <summary>
    /// Built on the first NewBall call and reused for every ball in that test; xUnit makes a new
    /// instance for each test, so each test builds its own.
    /// </summary>
    GameObject ballPrefab;

    GameObject NewBall(float x, float y, float vx = 0, float vy = 0)
    {
        ballPrefab ??= Engine.Prefab("Ball", go =>
        {
            go.tag = "Ball";
            go.AddComponent<Rigidbody>(); go.AddComponent<SphereCollider>(); go.AddComponent<tk2dSprite>();
            go.AddComponent<AudioSource>(); go.AddComponent<Ball>();
        });
        var b = Object.Instantiate(ballPrefab, new Vector3(x, y, 0), Quaternion.identity);
        // Velocity is set on the copy, so each ball starts with its own speed while the prefab
        // stays at rest.
        C<Rigidbody>(b).velocity = new Vector3(vx, vy, 0);
        return b;
    }

    static GameObject Part(string name, params Type[] components) => Part(name, 0, 0, components);

    /// <summary>
    /// Names the part after its last component type, so Part(typeof(tk2dAnimatedSprite),
    /// typeof(SphereCollider), typeof(LunkaScript)) is named LunkaScript.
    /// </summary>
    static GameObject Part(params Type[] components) => Part(components.Last().Name, 0, 0, components);

    static GameObject Part(string name, float x, float y, params Type[] components)
    {
        var go = Make(name, components);
        go.transform.position = new Vector3(x, y, 0);
        // Parts with an AudioSource get a real clip so that Playing and Played have a sound to
        // detect.
        if (go.GetComponent<AudioSource>() != null) go.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/BallHitWood");
        return go;
    }

    // Unlike GameTest.Child, the part keeps its local position under the parent.
    static new GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = Part(name, components);
        // Passing false keeps local coordinates, so a child made at the origin sits exactly on its
        // parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameObject JointPrefab() =>
        Engine.Prefab("LunkaRotateObject", go => { SpringJoint j = go.AddComponent<SpringJoint>(); j.spring = 5; j.damper = 0.5f; });

    static SplineComponent Spline(params float[] xy)
    {
        var s = Make("Spline", typeof(SplineComponent));
        // Coordinates come in x, y pairs with one child point per pair: Spline(0, 0, 1000, 0)
        // gives points (0, 0) and (1000, 0). An odd count throws IndexOutOfRangeException.
        for (int i = 0; i < xy.Length; i += 2) Child(s, "P").transform.position = new Vector3(xy[i], xy[i + 1], 0);
        return C<SplineComponent>(s);
    }

    static T C<T>(GameObject go) => go.GetComponent<T>();

    static void Touch(GameObject part, string message, GameObject ball) => part.SendMessage(message, C<Collider>(ball));

    static void Hit(GameObject part, GameObject ball) =>
        part.SendMessage("OnCollisionEnter", new Collision(C<Collider>(ball), new ContactPoint(ball.transform.position, Vector3.up)));

    static Vector3 V(GameObject go) => C<Rigidbody>(go).velocity;

    /// <summary>
    /// Null when no clip has played, which the ZTrigger test uses to show the close animation has
    /// not started yet.
    /// </summary>
    static string Clip(GameObject go) => C<tk2dAnimatedSprite>(go).CurrentClip?.name;

    static bool Playing(GameObject go) => C<AudioSource>(go).isPlaying;

    /// <summary>
    /// Searches every AudioSource in the scene, so it also finds sounds played on objects the test
    /// did not create itself.
    /// </summary>
    static bool Played(string clip) => Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.clip.name == clip);

    // vx, vy bent toward dx, dy by power, resized to old size + add.
    static Vector3 Pulled(float vx, float vy, float dx, float dy, float power, float add)
    {
        // For (0, 40) pulled toward (-1, 0) with power 0.25 and add 0.05: (0, 40) + (-10, 0) =
        // (-10, 40), length 41.23, rescaled to 40.05 gives about (-9.71, 38.85).
        var v = new Vector3(vx, vy, 0);
        return (v + new Vector3(dx, dy, 0).normalized * v.magnitude * power).normalized * (v.magnitude + add);
    }

    /// <summary>
    /// Compares by distance, so tol bounds the error of the whole vector rather than each axis.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tol = 0.01f) => Assert.True((expected - actual).magnitude < tol, expected + " != " + actual);

    static void Near(float expected, float actual, float tol = 0.01f) => Assert.InRange(actual, expected - tol, expected + tol);

    /// <summary>
    /// eulerAngles.z lies in [0, 360), so a turn of -15 degrees reads as 345.
    /// </summary>
    static float Z(GameObject go) => go.transform.rotation.eulerAngles.z;

    static int HolePhysics => LayerMask.NameToLayer("HolePhysics");

    [Fact]
    public void CatchHoleSpringsTheBallAndStopsSplineCars()
    {
        var car = Part(typeof(ObjectMoveSpline));
        var oms = C<ObjectMoveSpline>(car);
        // The track runs right to x 1000, up to (0, 1000) and back to (-1000, 0).
        oms.m_spline = Spline(0, 0, 1000, 0, 0, 1000, -1000, 0);
        Frames(10);
        // Expected 100/60 × 5.5 ≈ 9.17: one frame's worth at 100 units per second plus nine frames
        // at half that.
        Near(100f / 60f * (1 + 9 * 0.5f), oms.m_position);
        Near(360f - 15f, Z(car), 0.5f);
        Frames(60);
        Near(270f, Z(car), 3f);
        // On the first straight segment, distance along the track equals x, so the position and
        // m_position agree.
        Near(oms.m_position, car.transform.position.x, 0.5f);

        var lunka = Part("Lunka", 100, 0, typeof(tk2dAnimatedSprite), typeof(AudioSource), typeof(SphereCollider), typeof(LunkaScript));
        var script = C<LunkaScript>(lunka);
        // The hole gets the joint prefab to copy and the car to stop when it catches a ball.
        script.thePrefab = JointPrefab();
        script.car = car;
        var ball = NewBall(130, 0, -200);
        Touch(lunka, "OnTriggerEnter", ball);
        // The joint copy is parented under the hole and connected to the caught ball; spring and
        // damper are packed into one vector so Near can compare them.
        var joint = C<SpringJoint>(lunka.transform.Find("LunkaRotateObject(Clone)").gameObject);
        Assert.Same(C<Rigidbody>(ball), joint.connectedBody);
        Near(new Vector3(100, 10, 0), new Vector3(joint.spring, joint.damper, 0));
        // The ball is renamed but not moved, and the car stays still for the frames after the
        // catch.
        Assert.Equal("BallInLunka", ball.name);
        Assert.Equal(new Vector3(130, 0, 0), ball.transform.position);
        Assert.True(Playing(lunka));
        var at = car.transform.position;
        Frames(3);
        Assert.Equal(at, car.transform.position);

        // No second spring; only balls above speed 100 slow.
        GameObject second = NewBall(140, 0, -200), slow = NewBall(140, 0, -50);
        Touch(lunka, "OnTriggerEnter", second);
        Touch(lunka, "OnTriggerStay", second);
        Touch(lunka, "OnTriggerStay", slow);
        // The ball at -200 is slowed by 0.998 to -199.6; the one at -50 keeps its velocity.
        Assert.Single(lunka.transform.Cast<Transform>());
        Near(new Vector3(-199.6f, 0, 0), V(second));
        Assert.Equal(new Vector3(-50, 0, 0), V(slow));
    }

    [Fact]
    public void PushButtonOpensHoleStopperClosesIt()
    {
        var lunka = Part(typeof(tk2dAnimatedSprite), typeof(SphereCollider), typeof(LunkaScript));
        var script = C<LunkaScript>(lunka);
        // The hole starts disabled and closed; the button's thePrefab points at it, so a ball on
        // the button can open it.
        script.myEnabled = false;
        script.statMenuPrefab = Engine.Prefab("StatMenu", go => go.AddComponent<tk2dSprite>());
        var hole = C<LunkaHole>(Child(lunka, "LunkaHole", typeof(LunkaHole)));
        var stopper = Child(lunka, "Stopper", typeof(LunkaHoleStopper));
        var button = Part("PushButton", 0, 200, typeof(tk2dSprite), typeof(AudioSource), typeof(PushButton));
        C<PushButton>(button).thePrefab = lunka;
        var collider = C<Collider>(lunka);
        Frames(1);
        Assert.Equal("Closed", Clip(lunka));
        Assert.False(collider.enabled || hole.myEnable || Played("end_close"));

        Touch(button, "OnTriggerEnter", NewBall(0, 200, 0, -50));
        var sprite = C<tk2dSprite>(button);
        Assert.Equal(sprite.GetSpriteIdByName("PushButtonOn"), sprite.spriteId);
        // One ball entering the button switches its sprite, plays its sound, enables the hole, its
        // collider and the LunkaHole child, plays end_close and starts the Open clip.
        Assert.True(Playing(button) && script.myEnabled && hole.myEnable && collider.enabled && Played("end_close"));
        Assert.Equal("Open", Clip(lunka));

        var ball = NewBall(0, 0, -20);
        // A ball staying in the stopper is slowed by 0.999, from -20 to -19.98, and all the
        // enabled flags clear before the Close clip starts.
        Touch(stopper, "OnTriggerStay", ball);
        Near(new Vector3(-19.98f, 0, 0), V(ball));
        Assert.False(script.myEnabled || hole.myEnable || collider.enabled || C<LunkaHoleStopper>(stopper).myEnabled);
        Assert.Equal("Close", Clip(lunka));
        // About a second later a StatMenu clone exists with a transparent sprite; Find would
        // return null and the lookup would throw if it had never been spawned.
        Engine.Run(1.1f);
        Assert.Equal(0f, GameObject.Find("StatMenu(Clone)").GetComponent<tk2dSprite>().color.a);
    }

    [Fact]
    public void LunkaHolePullsAndTakesTheBallWithinTwenty()
    {
        var hole = Part(typeof(LunkaHole));
        var button = Part("buttonRestart", 0, 500, typeof(buttonRestart));
        button.tag = "Button";
        var rotate = Object.Instantiate(JointPrefab());
        // The second ball is far away and only shows that collisions with the captured ball are
        // ignored.
        GameObject ball = NewBall(50, 0, 0, 40), other = NewBall(300, 300, 200);

        Touch(hole, "OnTriggerStay", ball);
        // At distance 50 the hole only bends the ball toward its centre, as traced in Pulled's
        // example.
        Near(Pulled(0, 40, -1, 0, 0.25f, 0.05f), V(ball));

        // The ball is made a trigger first, to show that capture turns this off again.
        C<Collider>(ball).isTrigger = true;
        // At distance 10, inside 20, entry captures the ball: layer HolePhysics, z -0.75, and
        // collisions with the other ball ignored.
        ball.transform.position = new Vector3(10, 0, 0);
        Touch(hole, "OnTriggerEnter", ball);
        Assert.True(ball.layer == HolePhysics && !C<Collider>(ball).isTrigger);
        Assert.Equal(-0.75f, ball.transform.position.z);
        Assert.True(Physics.GetIgnoreCollision(C<Collider>(ball), C<Collider>(other)));
        // The loose joint object from JointPrefab is gone one frame after the capture.
        Frames(1);
        Assert.False(rotate);
        // Pressing restart 0.6 s later leaves the button in place.
        Engine.Run(0.6f);
        button.SendMessage("OnButtonPressed");
        Frames(2);
        Assert.True(button);
    }

    [Fact]
    public void HoldButtonRunsAFanWhileABallIsOnIt()
    {
        var fan = Part(typeof(tk2dAnimatedSprite), typeof(Fan));
        C<Fan>(fan).myEnabled = false;
        var button = Part("HoldButton", 0, 100, typeof(tk2dSprite), typeof(AudioSource), typeof(HoldButton));
        C<HoldButton>(button).thePrefab = fan;
        var sprite = C<tk2dSprite>(button);
        GameObject box = Part("Box", 0, 100, typeof(BoxCollider)), ball = NewBall(0, 100), second = NewBall(0, 100);
        Frames(1);

        // Any collider lights the button, but a box that is not a ball leaves the fan Disabled.
        Touch(button, "OnTriggerEnter", box);
        Assert.Equal(sprite.GetSpriteIdByName("HoldButtonOn"), sprite.spriteId);
        Assert.Equal("Disabled", Clip(fan));
        Touch(button, "OnTriggerExit", box);
        Assert.Equal(sprite.GetSpriteIdByName("HoldButtonOff"), sprite.spriteId);
        // With two balls on the button, the fan stays Enabled until the last one leaves.
        Touch(button, "OnTriggerEnter", ball);
        Touch(button, "OnTriggerEnter", second);
        Assert.Equal("Enabled", Clip(fan));
        Touch(button, "OnTriggerExit", ball);
        Assert.Equal("Enabled", Clip(fan));
        Touch(button, "OnTriggerExit", second);
        Assert.Equal("Disabled", Clip(fan));
    }

    [Fact]
    public void HoleRoundCapturesWithinTwentyFourStopperSlows()
    {
        var hole = Part(typeof(AudioSource), typeof(HoleRound));
        var stopper = Part(typeof(HoleRoundStopper));
        var ball = NewBall(100, 0, 0, 40);

        Touch(hole, "OnTriggerEnter", ball);
        // With power 0.75: (0, 40) + (-30, 0) = (-30, 40), length 50, rescaled to 40.05 gives
        // about (-24.03, 32.04).
        Near(Pulled(0, 40, -1, 0, 0.75f, 0.05f), V(ball));
        // Inside 24 units a stay captures the ball and starts the sound, which stops again within
        // about 0.12 s.
        ball.transform.position = new Vector3(10, 0, 0);
        Touch(hole, "OnTriggerStay", ball);
        Assert.True(ball.layer == HolePhysics && Playing(hole));
        Engine.Run(0.06f);
        Touch(hole, "OnTriggerStay", ball);
        Engine.Run(0.06f);
        Assert.False(Playing(hole));

        // Another ball makes the caught one a trigger; from 100 up speed is kept.
        var fast = NewBall(0, 100, 200);
        Touch(hole, "OnTriggerExit", fast);
        Assert.True(C<Collider>(ball).isTrigger);
        // The fast ball leaving from (0, 100) is bent fully toward the hole: (200, 0) + (0, -200),
        // rescaled to 200, is about (141.42, -141.42); the stopper then scales that by 0.998.
        Near(Pulled(200, 0, 0, -1, 1f, 0f), V(fast));
        Touch(stopper, "OnTriggerStay", fast);
        Near(Pulled(200, 0, 0, -1, 1f, 0f) * 0.998f, V(fast));
    }

    [Fact]
    public void ZTriggerSwallowsAndClosesTwoSecondsLater()
    {
        var parent = Part(typeof(tk2dAnimatedSprite));
        var mtc = C<MagnitToCenter>(Child(parent, "MagnitToCenter", typeof(MagnitToCenter)));
        var z = Child(parent, "ZTrigger", typeof(AudioSource), typeof(ZTrigger));
        C<ZTrigger>(z).closeDoorSound = Resources.Load<AudioClip>("Sounds/end_close");
        var ball = NewBall(5, 5, 50);

        // Entry alone kills the ball, renames it, drops it to z -0.75 and moves it to HolePhysics.
        Touch(z, "OnTriggerEnter", ball);
        Assert.Equal("BallInHole", ball.name);
        Assert.Equal(-0.75f, ball.transform.position.z);
        Assert.True(C<Ball>(ball).dead && Playing(z) && ball.layer == HolePhysics);

        // The close clip starts between 1.95 and 2.02 s; the ball still exists at that point, and
        // the MagnitToCenter sibling is switched off.
        Engine.Run(1.95f);
        Assert.Null(Clip(parent));
        Engine.Run(0.07f);
        Assert.Equal("Close", Clip(parent));
        Assert.True(Played("end_close") && ball);
        Assert.False(mtc.myEnabled);
        // Within 0.2 s more the ball is destroyed, and the parent and both children end on the
        // HolePhysics layer.
        Engine.Run(0.2f);
        Assert.False(ball);
        Assert.All(new[] { parent, mtc.gameObject, z }, go => Assert.Equal(HolePhysics, go.layer));
    }

    [Fact]
    public void MagnetsBendOrStopTheBall()
    {
        var toCenter = Part(typeof(MagnitToCenter));
        var zone = Part(typeof(MagnitZone));
        // Each part acts on a fresh ball; c is fast, to check that the zone keeps a speed of 600
        // unchanged.
        GameObject a = NewBall(100, 0, 0, 40), a2 = NewBall(100, 0, 0, 40), b = NewBall(100, 0, 0, 40), c = NewBall(100, 0, 0, 600);

        Touch(toCenter, "OnTriggerEnter", a);
        Near(Pulled(0, 40, -1, 0, 1f, 0.05f), V(a));
        Touch(toCenter, "OnTriggerExit", a2);
        // Power 20 on exit turns the ball almost fully: (-800, 40) rescaled to 40.05 is about
        // (-40.0, 2.0).
        Near(Pulled(0, 40, -1, 0, 20f, 0.05f), V(a2));

        Touch(zone, "OnTriggerStay", b);
        // The zone bends gently with power 0.05: (-2, 40) rescaled to 40.05 for b, and c keeps its
        // speed, giving about (-29.96, 599.25).
        Near(Pulled(0, 40, -1, 0, 0.05f, 0.05f), V(b));
        Touch(zone, "OnTriggerStay", c);
        Near(Pulled(0, 600, -1, 0, 0.05f, 0f), V(c), 0.05f);
        // A collision with a Magnit stops the ball completely.
        Hit(Part(typeof(Magnit)), c);
        Assert.Equal(Vector3.zero, V(c));
    }

    [Fact]
    public void CartsRideSplinesGrabBallsAndLetGo()
    {
        // The track goes up to (0, 1000), right to (1000, 0) and down to (0, -1000); each car gets
        // its own spline.
        float[] track = { 0, 0, 0, 1000, 1000, 0, 0, -1000 };
        GameObject car = Part(typeof(CarMagnit)), car2 = Part(typeof(CarMagnit2));
        var cm = C<CarMagnit>(car);
        cm.m_spline = Spline(track);
        C<CarMagnit2>(car2).m_spline = Spline(track);
        cm.thePrefab = JointPrefab();
        var zone = C<CarMagnitZone>(Child(car, "Sphere", typeof(SphereCollider), typeof(CarMagnitZone)));
        var ball = NewBall(0, 100, 200);

        Touch(zone.gameObject, "OnTriggerEnter", ball);
        // One 0.02 s step after entering the zone, the ball's velocity has gained -3 in y.
        Engine.Step(0.02f);
        Near(new Vector3(200, -3, 0), V(ball));
        Frames(9);
        // 100 units per second over 0.02 s plus nine frames at 1/60 gives 17; the car is on the
        // first, vertical segment, so its y equals m_position.
        Near(100f * (0.02f + 9f / 60f), cm.m_position);
        Near(new Vector3(0, cm.m_position, 0), car.transform.position, 0.2f);
        Assert.Equal(car.transform.position, car2.transform.position);

        // On contact the ball is renamed, stopped, parented to the car and marked magnited; the
        // zone's list is emptied and a joint copy under the car holds the ball.
        Hit(car, ball);
        Assert.Equal("BallOnCar", ball.name);
        Assert.True(V(ball) == Vector3.zero && ball.transform.parent == car.transform && C<Ball>(ball).magnited);
        Assert.Empty(zone.list);
        var clone = car.transform.Find("LunkaRotateObject(Clone)").gameObject;
        Assert.Same(C<Rigidbody>(ball), C<SpringJoint>(clone).connectedBody);
        var other = NewBall(0, 50, 200);
        Hit(car2, other);
        Assert.True(other.transform.parent == car2.transform && C<Ball>(other).magnited);

        // BallInLunka moves both balls back to the root and removes the joint copy.
        car.SendMessage("BallInLunka");
        car2.SendMessage("BallInLunka");
        Frames(1);
        Assert.True(ball.transform.parent == null && other.transform.parent == null && !clone);
    }

    [Fact]
    public void ObjectMoveLineModesDelayAndMaster()
    {
        ObjectMoveLine[] lines = new ObjectMoveLine[4];
        for (int i = 0; i < 4; i++)
        {
            lines[i] = C<ObjectMoveLine>(Part(typeof(ObjectMoveLine)));
            lines[i].startPoint = Part("Start");
            lines[i].endPoint = Part("End", 100, 0);
            lines[i].controlledObject = Part("Moved");
            // (i + 1) % 4 gives the four lines states 1, 2, 3 and 0, so each of the values 0 to 3
            // is used once.
            lines[i].moveState = (ObjectMoveLine.MoveState)((i + 1) % 4);
            lines[i].speed = 1;
        }
        lines[2].delay = 0.5f;
        lines[3].masterObject = lines[2].gameObject;
        System.Func<int, float> x = i => lines[i].controlledObject.transform.position.x;
        Engine.Run(1.25f);
        Assert.All(new[] { 100f, 25f, 75f, 75f }.Select((e, i) => e - x(i)), d => Near(0f, d, 2f));
        Engine.Run(1f);
        Assert.Equal(0f, x(2));
        Near(25f, x(3), 4f);
        Engine.Run(0.75f);
        Near(50f, x(2), 3f);
    }

    [Fact]
    public void SpinnersAndGearsTurn()
    {
        GameObject circle = Part("Circle", 10, 10, typeof(ObjectMoveCircle)), moved = Part("Moved");
        C<ObjectMoveCircle>(circle).controlledObject = moved;
        C<ObjectMoveCircle>(circle).speed = Mathf.PI / 2;
        var laser = Part(typeof(LaserRotator));
        var gear = Part(typeof(DoorGear));
        GameObject pila = Part(typeof(Pila)), glow = Part(typeof(Glow)), shurup = Part(typeof(Shurup));
        var parent = Part("Parent");
        // The parent is turned 40 degrees, so the L and B gears end near 320 and 80 with that
        // offset included.
        parent.transform.rotation = Quaternion.AngleAxis(40, Vector3.forward);
        GameObject lgear = Child(parent, "L", typeof(LGear)), bgear = Child(parent, "B", typeof(BarierAniGear));
        Frames(1);
        // Shurup is moved after the first frame, and its angle is still expected near 310.
        shurup.transform.position = new Vector3(30, 40, 0);
        // Together with the frame above, the parts run for one second in total.
        Engine.Run(1f - 1f / 60f);
        Near(new Vector3(110, 10, 0), moved.transform.position, 0.05f);
        Near(170f, Z(moved));
        Near(1f, Z(laser));
        Near(10f, Z(gear));
        Near(220f, Z(pila));
        // 1 + sin(5) × 0.15 ≈ 0.856.
        Near(1f + Mathf.Sin(5f) * 0.15f, glow.transform.localScale.x);
        Near(310f, Z(shurup));
        Near(320f, Z(lgear));
        Near(80f, Z(bgear));
    }

    [Fact]
    public void LaserSweepPausesAndBarierSwingsRepeat()
    {
        GameObject laser = Part(typeof(LaserController)), barier = Part(typeof(AudioSource), typeof(BarierAni));
        // The laser sweeps to 90 degrees after a half-second delay; the barrier is still at 0
        // after 0.9 s.
        C<LaserController>(laser).endAngle = 90;
        C<LaserController>(laser).delay = 0.5f;
        Engine.Run(0.9f);
        Assert.Equal(0f, Z(barier));
        Engine.Run(0.1f);
        // At 1 s the laser is at 90 × sin(1) ≈ 75.7, and at 2 s at 90 along with the barrier,
        // whose sound plays. At 3 s it is near 90 × sin(π − 2.5) ≈ 53.9, and the barrier reaches
        // 180 by about 3.95 s.
        Near(90f * Mathf.Sin(1f), Z(laser), 0.5f);
        Engine.Run(1f);
        Near(90f, Z(laser));
        Near(90f, Z(barier));
        Assert.True(Playing(barier));
        Engine.Run(1f);
        Near(90f * Mathf.Sin(Mathf.PI - 2.5f), Z(laser), 2f);
        Engine.Run(0.95f);
        Near(180f, Z(barier));
    }
}
