// Playing a level: a level's objects built as its scene holds them, driven by touches, the gamepad and
// contacts delivered as the engine would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Each test builds a fresh level through Open. Fields set before Open, such as livesAtStart or the
/// joystick names, therefore shape that build, and Level reassigns the object fields on every
/// build, including a rebuild after a restart.
/// </summary>
public class PlayingTests : GameTest
{
    /// <summary>
    /// stopper is only set when Hole is part of the build, so Stop works only in tests that open
    /// with Hole.
    /// </summary>
    GameObject launcher, starter, stopper;
    Lives lives;
    StarterMech mech;
    /// <summary>
    /// Read by Level on each build; tests that need fewer lives change it before calling Open.
    /// </summary>
    int livesAtStart = 3;
    /// <summary>
    /// Clip names in the order first noticed by Go; seen makes sure each AudioSource adds at most
    /// one name.
    /// </summary>
    readonly List<string> heard = new List<string>();
    readonly HashSet<AudioSource> seen = new HashSet<AudioSource>();

    /// <summary>
    /// Registering Level lets Engine.LoadScene("Scene5") and a level restart rebuild the same
    /// objects.
    /// </summary>
    public PlayingTests() : base("Scene5") { Engine.RegisterScene("Scene5", Level); }

    void Level()
    {
        Make("tk2dCamera", typeof(Camera), typeof(tk2dCamera));
        Make("PivotPoint");
        Make("BallStartPoint").transform.position = new Vector3(0, -150, 0);
        Make("BallEndPoint").transform.position = new Vector3(0, -100, 0);
        Box("RotateButton", 300, 0, 200, 400);
        // The box spans x -50 to 50 and y -165 to -25, so Shoot begins inside it at y -50 and ends
        // below it at y -170.
        Box("StartButton", 0, -95, 100, 140);
        Box("buttonRestart", -300, 300, 60, 60).AddComponent<buttonRestart>();
        // The starter lies far from the play area; tests deliver its collider by SendMessage
        // instead of by an actual contact.
        starter = Box("Starter", -600, -600, 50, 50);
        GameObject track = Engine.Prefab("Track", t => t.AddComponent<tk2dSprite>());
        GameObject ball = Engine.Prefab("Ball", b =>
        {
            b.tag = "Ball";
            b.AddComponent<Rigidbody>();
            b.AddComponent<Ball>().step = track;
            // The ball starts as a trigger; BallRollsByFrames checks that leaving the starter
            // turns this off.
            b.AddComponent<SphereCollider>().isTrigger = true;
            b.AddComponent<tk2dSprite>();
            b.AddComponent<AudioSource>();
        });
        launcher = Make("Launcher", typeof(TouchManager));
        launcher.GetComponent<TouchManager>().thePrefab = ball;
        mech = Child(launcher, "StarterMech", typeof(tk2dSprite), typeof(StarterMech)).GetComponent<StarterMech>();
        Child(launcher, "FakeBall", typeof(tk2dSprite));
        GameObject path = Child(launcher, "PathRaycast", typeof(PathRaycast));
        Child(path, "pathPoint", typeof(tk2dSprite));
        Child(path, "targetPoint", typeof(tk2dSprite));
        lives = Make("Lives", typeof(tk2dSprite), typeof(Lives)).GetComponent<Lives>();
        lives.iLives = livesAtStart;
    }

    /// <summary>
    /// Width and height are in world units and centred on (x, y); the depth is fixed at 50 so the
    /// boxes are thick enough to be hit along z.
    /// </summary>
    static GameObject Box(string name, float x, float y, float w, float h)
    {
        GameObject g = Make(name, typeof(BoxCollider));
        g.GetComponent<BoxCollider>().size = new Vector3(w, h, 50);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>Steps frames, noting every sound that starts.</summary>
    void Go(float seconds)
    {
        // Steps one 1/60 s frame per pass. The 1e-5 margin keeps rounding in the summed t from
        // adding an extra frame, so Go(1/60f) steps once and Go(0.1f) steps six times.
        for (float t = 0; t < seconds - 1e-5f; t += 1f / 60)
        {
            Engine.Step();
            // A source is noted with whatever clip it holds the first frame it is found with one;
            // later clips on the same source are not added.
            foreach (AudioSource a in Object.FindObjectsOfType<AudioSource>())
                if (a.clip != null && seen.Add(a)) heard.Add(a.clip.name);
        }
    }

    void Touch(float x, float y, TouchPhase phase, int frames = 1)
    {
        // The touch is held for the given number of frames and then cleared, so the frame after it
        // sees no touch at all.
        Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase });
        Go(frames / 60f);
        Input.SetTouches();
    }

    void Mouse(float x, float y, bool down)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(0, down);
        Go(1 / 60f);
    }

    /// <summary>
    /// Two touches of one frame each: Began, then Ended at the same point.
    /// </summary>
    void Tap(float x, float y) { Touch(x, y, TouchPhase.Began); Touch(x, y, TouchPhase.Ended); }

    /// <summary>
    /// One full pull: press on StartButton, drag down, then release off the button at y -170.
    /// </summary>
    void Shoot()
    {
        Touch(0, -50, TouchPhase.Began);
        Touch(0, -160, TouchPhase.Moved);
        Touch(0, -170, TouchPhase.Ended);
    }

    /// <summary>
    /// Holds the button for the given frames, then steps one frame with it up so the release is
    /// seen.
    /// </summary>
    void Press(string button, int frames = 1)
    {
        Input.SetButton(button, true);
        Go(frames / 60f);
        Input.SetButton(button, false);
        Go(1 / 60f);
    }

    void Open(System.Action extra = null)
    {
        // Level runs before extra, so extra can add objects to the level; the 0.1 s that follows
        // gives six frames for startup code.
        Engine.Build(() => { Level(); extra?.Invoke(); });
        Go(0.1f);
    }

    static int Id(string sprite) { return tk2dSpriteCollectionData.Default.GetSpriteIdByName(sprite); }

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        // Compares by distance: for example, (0,0,0) and (0.005,0,0) pass at the default 0.01
        // tolerance.
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " got " + actual);
    }

    static GameObject[] Balls() { return GameObject.FindGameObjectsWithTag("Ball"); }

    static Rigidbody Body(GameObject go) { return go.GetComponent<Rigidbody>(); }

    // ----- the jobs -----

    [Fact]
    public void TouchAimsThenPullingAndReleasingOffTheButtonFiresAlongTheLauncher()
    {
        Open();
        // Holding inside RotateButton's box (x 200 to 400) for five frames is expected to turn the
        // launcher so it points along -x.
        Touch(300, 0, TouchPhase.Stationary, 5);
        Near(new Vector3(-1, 0, 0), launcher.transform.up);

        Touch(0, -50, TouchPhase.Began);
        Touch(0, -160, TouchPhase.Moved);
        Assert.Equal(11, mech.GetSprite());
        Touch(0, -170, TouchPhase.Ended);

        GameObject ball = GameObject.Find("Ball(Clone)");
        // A speed of 600 along the launcher's new up vector (-1, 0, 0).
        Near(new Vector3(-600, 0, 0), Body(ball).velocity, 0.1f);
        Assert.Equal(Id("Lives2"), lives.GetComponent<tk2dSprite>().spriteId);
        // Only names starting with "Start" are compared, so other sounds recorded by Go do not
        // affect the check.
        Assert.Equal(new[] { "StartSpring", "StartSpring", "StartBall" }, heard.Where(s => s.StartsWith("Start")));

        // The same pull made with the mouse fires a second ball and uses up a second life.
        Mouse(0, -50, true);
        Mouse(0, -160, true);
        Assert.Equal(11, mech.GetSprite());
        Mouse(0, -170, false);
        Assert.Equal(2, Balls().Length);
        Assert.Equal(Id("Lives1"), lives.GetComponent<tk2dSprite>().spriteId);
    }

    [Fact]
    public void GamepadTurnsStepsThePowerAndFiresOncePerSecond()
    {
        // The joystick name is set before Open so the level sees a gamepad when it is built.
        Input.SetJoystickNames("Gamepad");
        Open();
        Go(1.2f);
        Assert.Equal(14, mech.GetSprite());
        Input.SetAxis("Horizontal", -1);
        Go(0.5f);
        Input.SetAxis("Horizontal", 0);
        Assert.InRange(launcher.transform.eulerAngles.z, 1f, 10f);

        Press("BUTTON_X", 15);
        int index = mech.GetSprite();
        Assert.InRange(index, 10, 12);
        Press("BUTTON_B");
        Rigidbody ball = Body(Balls()[0]);
        // The expected speed falls as the index rises: index 10 gives 1500 × (0.1 + 0.9 × 5/15) =
        // 600, and index 11 gives 1500 × (0.1 + 0.24) = 510.
        Near(launcher.transform.up * 1500 * (0.1f + 0.9f * (15 - index) / 15f), ball.velocity, 0.1f);

        Go(0.5f);
        Assert.Equal(20, mech.GetSprite());
        // Only about 0.53 s have passed since the last shot, so no second ball is expected.
        Press("BUTTON_B");
        Assert.Single(Balls());
        Go(0.7f);
        // About 1.27 s after the first shot, the second press is expected to fire.
        Press("BUTTON_B");
        Assert.Equal(2, Balls().Length);
    }

    [Fact]
    public void AimLineDotsRunToTheFirstDefaultColliderAndFadeInAndOut()
    {
        // Wall is on the default layer, while Glass is moved to HolePhysics and lies between the
        // launcher and Wall, so the aim line is expected to pass through Glass and stop at Wall.
        Open(() => { Box("Wall", 0, 230, 400, 20); Box("Glass", 0, 120, 400, 20).layer = LayerMask.NameToLayer("HolePhysics"); });
        tk2dSprite target = GameObject.Find("targetPoint").GetComponent<tk2dSprite>();
        Assert.Equal(0, target.color.a);

        Touch(0, -50, TouchPhase.Began);
        Touch(0, -100, TouchPhase.Moved, 40);
        Assert.Equal(1, target.color.a);
        // Wall is centred at y 230 and is 20 high, so its near face is at y 220.
        Near(new Vector3(0, 220, -10), target.transform.position);
        for (int i = 0; i < 4; i++) Near(new Vector3(0, 50 * (i + 1), -7), GameObject.Find("pathPoint" + i).transform.position);
        // The fifth dot would lie past the wall and is expected to be parked at (0, 0, 100).
        Near(new Vector3(0, 0, 100), GameObject.Find("pathPoint4").transform.position);
        GameObject.Find("Wall").transform.position = new Vector3(0, 3000, 0);
        Touch(0, -100, TouchPhase.Moved);
        // After Wall moves to y 3000, its face is at 2990 and the target follows it there.
        Near(new Vector3(0, 2990, -10), target.transform.position);

        Touch(0, -100, TouchPhase.Ended);
        Go(0.6f);
        Assert.Equal(0, target.color.a);
        Assert.Equal(0, GameObject.Find("pathPoint0").GetComponent<tk2dSprite>().color.a);
    }

    [Fact]
    public void BallRollsByFramesAndTheLastStoppedBallRestartsTheLevel()
    {
        livesAtStart = 1;
        Open();
        Shoot();
        GameObject ball = GameObject.Find("Ball(Clone)");
        // Leaving the starter is delivered by message with the starter's collider, as the engine
        // would send it.
        ball.SendMessage("OnTriggerExit", starter.GetComponent<Collider>());
        Assert.False(ball.GetComponent<SphereCollider>().isTrigger);
        Go(0.5f);
        Assert.Equal(Id("ball-011"), ball.GetComponent<tk2dSprite>().spriteId);

        Body(ball).velocity = new Vector3(90, 0, 0);
        Go(0.5f);
        Near(new Vector3(1, 0, 0), ball.transform.up);
        Go(0.7f);
        Assert.Equal(Vector3.zero, Body(ball).velocity);
        // Keeps the old Lives so its destruction can be seen; the restart is expected between 0.9
        // s and 1.1 s after the ball stops.
        Lives old = lives;
        Go(0.9f);
        Assert.True(old != null);
        Go(0.2f);
        Assert.True(old == null);
        // lives now points to the rebuilt Lives, which Level set from livesAtStart again.
        Assert.Equal(1, lives.iLives);
    }

    [Fact]
    public void RestartNextAndExitButtonsAnswerTaps()
    {
        System.Action buttons = () =>
        {
            Box("buttonNext", -300, 200, 60, 60).AddComponent<buttonNext>();
            Box("buttonExitFromGame", -300, 100, 60, 60).AddComponent<buttonExitFromGame>();
        };
        Open(buttons);
        // Half a second passes before the tap, since RestartWaitsHalfASecond shows an earlier tap
        // being ignored.
        Go(0.5f);
        Lives old = lives;
        Tap(-300, 300);
        Assert.True(old == null);
        Assert.Equal("Scene5", SceneManager.GetActiveScene().name);

        Engine.LoadScene("Scene5", () => { Level(); buttons(); });
        Go(0.6f);
        Tap(-300, 200);
        Assert.Equal("Scene6", SceneManager.GetActiveScene().name);

        Engine.LoadScene("Scene5");
        Tap(-300, 100);
        Go(1 / 60f);
        Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CaughtBallStoppingInTheHoleShowsResultsAndSavesThem()
    {
        // Hole adds the hole, its stopper and the StatMenu prefab; the Gem tagged "Almaz" is added
        // after the level is built.
        Open(Hole);
        Make("Gem").tag = "Almaz";
        Shoot();
        Stop(GameObject.Find("Ball(Clone)"));
        // The results menu is expected between 0.9 s and 1.1 s after the stop, and Go(2f) then
        // lets the results finish.
        Go(0.9f);
        Assert.Null(GameObject.Find("StatMenu(Clone)"));
        Go(0.2f);
        Transform menu = GameObject.Find("StatMenu(Clone)").transform;
        Go(2f);

        Assert.Equal(new[] { 1, 1 }, new[] { Prefs.GetInt("Scene5Enabled"), Prefs.GetInt("Scene6Enabled") });
        Assert.Equal(1, Prefs.GetInt("Scene5Kubok"));
        Assert.Equal(2, Prefs.GetInt("Scene5Almaz"));
        Assert.Equal(Id("mKubok1"), menu.Find("Kubok").GetComponent<tk2dSprite>().spriteId);
        Assert.NotNull(menu.Find("Almaz2"));
        Assert.Null(menu.Find("Almaz3"));
        Assert.Equal(new[] { "win", "win_kubok", "win_crystal_1", "win_crystal_2" }, heard.Where(s => s.StartsWith("win")));
        Assert.Equal(100.0 / 18, Social.ReportedProgress["Stage1"], 6);
    }

    // ----- the rules they rest on -----

    [Fact]
    public void ReleaseOnTheButtonOrAShortPullDoesNotFireAndTheLastLifeGreysTheLauncher()
    {
        livesAtStart = 1;
        Open();
        Touch(0, -50, TouchPhase.Began);
        // The release at y -100 is still inside StartButton; the next one moves off it without any
        // Moved phase in between.
        Touch(0, -100, TouchPhase.Ended);
        Touch(0, -50, TouchPhase.Began);
        Touch(100, 0, TouchPhase.Ended);
        Assert.Empty(Balls());
        Assert.Equal(1, lives.iLives);
        Shoot();
        // Firing with the last life is expected to tint the launcher grey at 0.75.
        Assert.Equal(new Color(0.75f, 0.75f, 0.75f), mech.GetComponent<tk2dSprite>().color);
        Go(1f);
        // With no lives left, a second pull a second later must not add a ball.
        Shoot();
        Assert.Single(Balls());
    }

    [Fact]
    public void TurningWaitsForTheRotateDelayWhileTheAimTurnsFromGreenToOrange()
    {
        Open();
        Touch(300, 0, TouchPhase.Stationary, 60);
        Quaternion aimed = launcher.transform.rotation;
        // Twelve frames on a new point inside the rotate box leave the aim unchanged while the
        // path dot takes the colour checked next.
        Touch(300, 150, TouchPhase.Stationary, 12);
        Assert.True(aimed == launcher.transform.rotation);
        Color c = GameObject.Find("pathPoint").GetComponent<tk2dSprite>().color;
        Near(new Vector3(0.4745f, 0.609f, 0.0415f), new Vector3(c.r, c.g, c.b));
        // After 27 frames on the new point the launcher is expected to have turned.
        Touch(300, 150, TouchPhase.Stationary, 15);
        Assert.False(aimed == launcher.transform.rotation);
    }

    [Fact]
    public void GamepadYLowersThePowerAndReleasingAFiresAtTheIndexReached()
    {
        Input.SetJoystickNames("Gamepad");
        Open();
        Go(1.2f);
        Press("BUTTON_X", 30);
        int low = mech.GetSprite();
        Go(0.2f);
        Press("BUTTON_Y", 13);
        Assert.Equal(low + 2, mech.GetSprite());
        Go(0.2f);
        Press("BUTTON_A", 13);
        // The expected speed is computed from low, the index reached before Y raised it, with a
        // tolerance of one unit.
        Assert.Equal(1500 * (0.1f + 0.9f * (15 - low) / 15f), Body(Balls().Single()).velocity.magnitude, 1);
    }

    [Fact]
    public void BallSpeedIsCappedItsTurnIsLimitedAndOnlySlowBallsAreDampedOrStopped()
    {
        Open();
        Shoot();
        Rigidbody ball = Body(Balls()[0]);
        ball.velocity = new Vector3(1450, 0, 0);
        Go(1 / 60f);
        // One frame at 1450 is expected to cap the speed at 1400 and turn the ball by roughly 3 to
        // 4.3 degrees.
        Assert.Equal(1400, ball.velocity.magnitude, 2);
        Assert.InRange(Quaternion.Angle(Quaternion.identity, ball.transform.rotation), 3f, 4.3f);
        // One 0.02 s step at each speed: 150 stays as it is, 50 becomes 50 × 0.999^20 ≈ 49.01, and
        // 25 drops to 0.
        float[] speeds = { 150, 50, 25 }, after = { 150, 50 * Mathf.Pow(0.999f, 20), 0 };
        for (int i = 0; i < 3; i++)
        {
            ball.velocity = new Vector3(speeds[i], 0, 0);
            Engine.Step(0.02f);
            Assert.Equal(after[i], ball.velocity.x, 2);
        }
    }

    [Fact]
    public void TracksStartOnLeavingTheStarterAndHitsPlayTheirSounds()
    {
        Open();
        Shoot();
        Shoot();
        GameObject ball = Balls()[0];
        Go(0.3f);
        // Only the first of the two balls leaves the starter; tracks are counted 0.2 s after that.
        ball.SendMessage("OnTriggerExit", starter.GetComponent<Collider>());
        Go(0.2f);
        float[] alphas = Object.FindObjectsOfType<tk2dSprite>().Where(s => s.name == "Track(Clone)").Select(s => s.color.a).ToArray();
        Assert.InRange(alphas.Length, 3, 5);
        Assert.Equal(new[] { 1f, 0.9f }, alphas.Take(2).Select(a => (float)System.Math.Round(a, 3)));

        ball.SendMessage("OnCollisionEnter", new Collision(Box("WoodenHit", 900, 0, 9, 9).GetComponent<Collider>()));
        // A hit on a WoodenHit box is expected to set the ball's volume to 600/1400 ≈ 0.429.
        Assert.Equal(600 / 1400f, ball.GetComponent<AudioSource>().volume, 3);
        // Two ball hits in a row are expected to record only one ball-hit sound.
        for (int i = 0; i < 2; i++) ball.SendMessage("OnCollisionEnter", new Collision(Balls()[1].GetComponent<Collider>()));
        Go(1 / 60f);
        Assert.Single(heard, "BallHitWood");
        Assert.Single(heard, "BallHitBallSound");
    }

    [Fact]
    public void DeadBallsFadeAndGoAndOnlyTheLastLifeWithNoMovingBallRestarts()
    {
        Open();
        Lives old = lives;
        Shoot();
        GameObject dead = Balls()[0];
        // SetDead is expected to rename the ball and move it to the HolePhysics layer, and after
        // 0.6 s to leave it faded out at 0.85 scale.
        dead.SendMessage("SetDead");
        Assert.Equal("DeadBall", dead.name);
        Assert.Equal(LayerMask.NameToLayer("HolePhysics"), dead.layer);
        Go(0.6f);
        tk2dSprite sprite = dead.GetComponent<tk2dSprite>();
        Assert.Equal(new[] { 0f, 0.85f }, new[] { sprite.color.a, sprite.scale.x });
        Shoot();
        Shoot();
        GameObject.Find("Ball(Clone)").SendMessage("SetDead");
        Go(1.5f);
        Assert.True(dead == null);
        // With three lives spent, this message is expected to restart the level between 1.9 s and
        // 2.1 s later.
        GameObject.Find("Ball(Clone)").SendMessage("IsGameOverAfterCannonShoot");
        Go(1.9f);
        Assert.True(old != null);
        Go(0.2f);
        Assert.True(old == null);
    }

    [Fact]
    public void RestartWaitsHalfASecondNotWhileDisabledAndExitGoesToTheLevelsStage()
    {
        System.Action exit = () => Box("buttonExitFromGame", -300, 100, 60, 60).AddComponent<buttonExitFromGame>();
        Open(exit);
        Lives old = lives;
        // This tap comes about 0.1 s after the build and is expected to be ignored.
        Tap(-300, 300);
        GameObject.Find("buttonRestart").SendMessage("SetDisabled");
        Go(0.5f);
        Tap(-300, 300);
        Assert.True(old != null);
        GameObject.Find("buttonRestart").SendMessage("SetEnabled");
        // With the button enabled again, the gamepad START button is expected to restart the
        // level.
        Press("BUTTON_START");
        Assert.True(old == null);
        // Each pair is a scene name and the stage scene that Exit is expected to load from it.
        foreach (string[] pair in new[] { new[] { "Scene20", "Stage2" }, new[] { "Scene130", "Stage8" } })
        {
            Engine.LoadScene(pair[0], () => { Level(); exit(); });
            Tap(-300, 100);
            Assert.Equal(pair[1], SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void ResultsKeepAPerfectRecordHideMissedGemsAndReportEachStage()
    {
        // The stored trophy and gem counts are set before the build, so the results can be checked
        // against an earlier record.
        foreach (string key in new[] { "Scene5Kubok", "Scene19Kubok", "Scene36Kubok" }) Prefs.SetInt(key, 1);
        Prefs.SetInt("Scene5Almaz", 3);
        Open(Hole);
        for (int i = 0; i < 3; i++) Make("Gem").tag = "Almaz";
        Shoot();
        Shoot();
        Stop(Balls()[0]);
        Go(3f);
        Transform menu = GameObject.Find("StatMenu(Clone)").transform;
        Assert.Equal(Id("mKubok2"), menu.Find("Kubok").GetComponent<tk2dSprite>().spriteId);
        Assert.Equal(new[] { 1, 3 }, new[] { Prefs.GetInt("Scene5Kubok"), Prefs.GetInt("Scene5Almaz") });
        // Only Kubok is expected to remain under the menu: the gem children are expected to be
        // removed.
        Assert.Equal(1, menu.childCount);
        Assert.DoesNotContain(heard, s => s.StartsWith("win_crystal"));
        Assert.Equal(new[] { 100.0 / 18, 200.0 / 18, 0 }, new[] { "Stage1", "Stage2", "Stage8" }.Select(s => Social.ReportedProgress[s]));
    }

    void Hole()
    {
        GameObject menu = Engine.Prefab("StatMenu", m =>
        {
            m.AddComponent<StatMenu>();
            foreach (string n in new[] { "Kubok", "Almaz1", "Almaz2", "Almaz3" })
                Make(n, typeof(tk2dSprite)).transform.parent = m.transform;
        });
        // The hole is placed at (500, 500), away from the launch path, and is reached only through
        // Stop.
        GameObject lunka = Box("Lunka", 500, 500, 40, 40);
        lunka.AddComponent<tk2dAnimatedSprite>();
        lunka.AddComponent<AudioSource>();
        lunka.AddComponent<LunkaScript>().statMenuPrefab = menu;
        stopper = Child(lunka, "LunkaHoleStopper", typeof(SphereCollider), typeof(LunkaHoleStopper));
    }

    /// <summary>
    /// Sets a slow velocity and then reports the ball to the stopper as if it were inside the
    /// stopper's trigger.
    /// </summary>
    void Stop(GameObject ball)
    {
        Body(ball).velocity = new Vector3(10, 0, 0);
        stopper.SendMessage("OnTriggerStay", ball.GetComponent<Collider>());
    }
}
