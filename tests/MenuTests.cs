// Menus.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using L = LocalizationManager;
using Object = UnityEngine.Object;
using Prefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Each test starts in "MainMenu", builds the menu objects it needs and drives them with simulated
/// touches, keys, gamepad axes and buttons or OnButtonPressed messages, then checks scenes, texts,
/// renderers, sprite ids, prefs and the sound manager's sources.
/// </summary>
public class MenuTests : GameTest
{
    public MenuTests() : base("MainMenu") { }
    /// <summary>
    /// With a path, the component is looked up on the named descendant through transform.Find,
    /// which also takes "a/b" paths; without one, on go itself.
    /// </summary>
    static T Get<T>(GameObject go, string path = null) => (path == null ? go.transform : go.transform.Find(path)).GetComponent<T>();

    /// <summary>
    /// Places go at (x, y, 0); a positive size also gives it a size × size box collider for touches
    /// to land on.
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float size = 0)
    {
        go.transform.position = new Vector3(x, y, 0);
        if (size > 0) go.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
        return go;
    }

    /// <summary>
    /// Holds one touch for exactly one frame and then clears all touches, so each call is a single
    /// touch event.
    /// </summary>
    static void Touch(TouchPhase phase, float x, float y, float dx = 0)
    {
        Input.SetTouches(new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0) });
        Engine.Step();
        Input.SetTouches();
    }

    /// <summary>
    /// A horizontal swipe along y 768 over three frames: began at fromX, moved to toX with the
    /// whole distance as its delta, ended at toX.
    /// </summary>
    static void Swipe(float fromX, float toX)
    {
        Touch(TouchPhase.Began, fromX, 768);
        Touch(TouchPhase.Moved, toX, 768, toX - fromX);
        Touch(TouchPhase.Ended, toX, 768);
    }

    static void Key(KeyCode key) => Hold(v => Input.SetKey(key, v));
    static string Text(GameObject go, string path = null) => Get<TextMeshPro>(go, path).text;
    static void Save(params (string, int)[] values) { foreach (var (key, v) in values) Prefs.SetInt("Scene" + key, v); }
    static void Press(GameObject go) => go.SendMessage("OnButtonPressed");
    static string Scene() => SceneManager.GetActiveScene().name;
    static AudioSource[] Sources() => SoundManager.GetInstance().GetComponents<AudioSource>();
    /// <summary>
    /// The one looping source on the sound manager is the music track; Music gives its clip name
    /// only while it plays and "none" otherwise.
    /// </summary>
    static AudioSource Track() => Sources().Single(a => a.loop);
    static string Music() => Sources().Where(a => a.loop && a.isPlaying).Select(a => a.clip.name).SingleOrDefault() ?? "none";
    static bool Shown(GameObject go, string path = null) => Get<Renderer>(go, path).enabled;
    /// <summary>
    /// Ids come from the shared default collection, which gives a name the same id each time, so
    /// they can be compared with a sprite's spriteId.
    /// </summary>
    static int Id(string sprite) => tk2dSpriteCollectionData.Default.GetSpriteIdByName(sprite);
    static float X(GameObject go) => go.transform.position.x;
    static string Children(GameObject go) => string.Join(",", go.transform.Cast<Transform>().Select(t => t.name));

    /// <summary>
    /// Adds the camera and touch manager that the touch-driven tests use.
    /// </summary>
    static void UI() { Make("tk2dCamera", typeof(tk2dCamera)); Make("touch", typeof(MenuTouchManager)); }

    // Pages at screen x 1024, 3072, 5120; their dots (buttonHole) under a pageController.
    static GameObject Slider(out GameObject dots)
    {
        // The 100000 collider lets a swipe anywhere move the slider; slider and dots are linked
        // both ways, and the slider's x moves by -2048 for each page shown past the first.
        GameObject slider = At(Make("sliderStages", typeof(sliderSelectStage)), 0, 0, 100000);
        for (int i = 1; i <= 3; i++) At(Child(slider, "page" + i), 1024 + 2048 * (i - 1), 768);
        dots = Make("dots", typeof(pageController));
        Get<pageController>(dots).slider = slider;
        Get<sliderSelectStage>(slider).pageController = dots;
        for (int i = 1; i <= 3; i++) Child(dots, "page" + i, typeof(tk2dSprite), typeof(buttonHole));
        return slider;
    }

    /// <summary>
    /// Comma-joined names of the dots showing "BallInHole", the mark of the current page; empty
    /// when no dot is marked.
    /// </summary>
    static string Dot(GameObject dots) =>
        string.Join(",", dots.GetComponentsInChildren<tk2dSprite>().Where(s => s.spriteId == Id("BallInHole")).Select(s => s.name));

    static GameObject Level(string level)
    {
        // A level button for levelName level, with the number text and the "Kubok" and "Almaz"
        // icons that the button fills in or removes.
        GameObject go = Make("button" + level, typeof(tk2dSprite), typeof(buttonLevel));
        Get<buttonLevel>(go).levelName = level;
        Child(go, "TMProNumber", typeof(TextMeshPro));
        Child(go, "Kubok", typeof(tk2dSprite));
        Child(go, "Almaz", typeof(tk2dSprite));
        return go;
    }

    /// <summary>
    /// True when the gamepad's shared selection is this level button.
    /// </summary>
    static bool Selected(GameObject go) => baseGamepad.selected == Get<buttonLevel>(go);

    // job 1: text
    [Fact]
    public void LocalizeStringShowsThePhraseInTheSavedOrSystemLanguage()
    {
        // The saved language "English" wins over the Chinese system language; setting the saved
        // value to "Auto" and reloading follows the system language.
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        PlayerPrefs.SetString("LANGUAGE", "English");
        GameObject player = Make("Player", typeof(TextMesh), typeof(TextMeshPro), typeof(LocalizeString));
        Engine.Step();
        // LocalizeString fills both the TextMesh and the TextMeshPro on its object.
        Assert.Equal(("Player", "Player"), (Get<TextMesh>(player).text, Text(player)));
        PlayerPrefs.SetString("LANGUAGE", "Auto");
        L.LoadLanguageAuto();
        Assert.Equal("玩家", L.GetText("Player"));
    }

    [Fact]
    public void LookupsOverridesAndLoads()
    {
        Func<string, string> text = L.GetText;
        // Empty and null keys give empty text; an unknown key comes back as itself.
        Assert.Equal(("", "", "Missing"), (text(""), text(null), text("Missing")));
        L.SetText("Player", "P1");
        L.SetText("New", "N");
        Assert.Equal(("P1", "N"), (text("Player"), text("New")));
        // Reloading English replaces the overridden "Player" while "New", added by SetText,
        // survives; loading a missing file or an unknown language returns false, yet after the
        // failed Klingon load the override "P2" is gone as well.
        Assert.True(L.LoadLanguage("languages", "English"));
        Assert.Equal(("Player", "New"), (text("Player"), text("New")));
        Assert.False(L.LoadLanguage("nofile", "English"));
        L.SetText("Player", "P2");
        Assert.False(L.LoadLanguage("languages", "Klingon"));
        Assert.Equal("Player", text("Player"));
    }

    // job 2: sound and music
    [Fact]
    public void MusicFollowsBoardSoundButtonMutes()
    {
        GameObject sound = Make("buttonSound", typeof(MeshRenderer), typeof(buttonSound));
        // Two frames start the menu track; the sound button is hidden while sound is on.
        Frames(2);
        Assert.Equal(("Fairy_Menu", false), (Music(), Shown(sound)));
        // A press turns sound off: the button shows, SoundEnabled is saved as 0, the listener
        // volume is 0 and PlayAudio returns null.
        Press(sound);
        Assert.Equal((true, 0, 0f), (Shown(sound), PlayerPrefs.GetInt("SoundEnabled", 1), AudioListener.volume));
        Assert.Null(SoundManager.PlayAudio("menu_click"));
        // A scene holding an object named "Board" switches the music to that board's track.
        Engine.LoadScene("SelectStage", () => new GameObject("Board"));
        Engine.Step();
        Assert.Equal("Anitras_Dance", Music());
    }

    [Fact]
    public void StoredSettingsBoardsVolumesPlayBranches()
    {
        // Stored prefs: music off, music volume 0.2, sound volume 0.4, which shows up as
        // AudioListener.volume.
        PlayerPrefs.SetInt("MusicEnabled", 0);
        PlayerPrefs.SetFloat("MusicVolume", 0.2f);
        PlayerPrefs.SetFloat("SoundVolume", 0.4f);
        SoundManager sm = SoundManager.GetInstance();
        GameObject music = Make("buttonMusic", typeof(MeshRenderer), typeof(buttonMusic));
        Frames(2);
        Assert.Equal(("none", true, 0.4f), (Music(), Shown(music), AudioListener.volume));
        // Pressing the music button turns music on at the stored 0.2, saves MusicEnabled 1 and
        // hides the button.
        Press(music);
        Assert.Equal((false, 1, "Fairy_Menu", 0.2f), (Shown(music), PlayerPrefs.GetInt("MusicEnabled"), Music(), Track().volume));
        // Each scene holds an object named after its board: "Board2" and "Board3" pick their own
        // tracks, and any other name falls back to the menu track.
        foreach (var (board, track) in new[] { ("Board2", "Ravel_Bolero"), ("Board3", "Tschaikovsky_Grieg"), ("Other", "Fairy_Menu") })
        {
            Engine.LoadScene("Scene_" + board, () => new GameObject(board));
            Engine.Step();
            Assert.Equal(track, Music());
        }
        // Setting volumes updates the playing track and the saved prefs; the sound volume goes to
        // the listener.
        sm.SetMusicVolume(0.7f);
        sm.SetSoundVolume(0.3f);
        Assert.Equal((0.7f, 0.7f, 0.3f, 0.3f), (Track().volume, PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetFloat("SoundVolume"), AudioListener.volume));
        sm.MusicEnable(false);
        Engine.Step();
        Assert.Equal(("none", 0), (Music(), PlayerPrefs.GetInt("MusicEnabled", 1)));
        // PlayAudioAsObject returns null for an unknown clip; a known one plays on its own object
        // named after the clip, destroyed once the clip's length has run. With sound off it
        // returns null.
        Assert.Null(SoundManager.PlayAudioAsObject("no_such_sound"));
        AudioSource src = SoundManager.PlayAudioAsObject("win", 0.5f);
        Assert.Equal((true, "win", "win", 0.5f), (src.isPlaying, src.gameObject.name, src.clip.name, src.volume));
        Engine.Run(src.clip.length + 0.05f);
        Assert.True(src.gameObject == null);
        sm.SoundEnable(false);
        Assert.Null(SoundManager.PlayAudioAsObject("win"));
    }

    // job 3: main menu
    [Fact]
    public void TapOnStartSlidesAwayToSelectStage()
    {
        UI();
        // Began and ended inside the start button's 200-unit box count as a tap; 0.3 seconds later
        // the logo has slid up and begun to fade while MainMenu is still active, and by 0.4
        // seconds SelectStage is loaded.
        At(Make("buttonStart", typeof(buttonStart)), 1024, 400, 200);
        GameObject logo = At(Make("logo", typeof(tk2dSprite), typeof(slideObject)), 1024, 1200);
        Touch(TouchPhase.Began, 1030, 410);
        Touch(TouchPhase.Ended, 1030, 410);
        Engine.Run(0.3f);
        Assert.True(logo.transform.position.y > 1200 && Get<tk2dSprite>(logo).color.a < 1f);
        Assert.Equal("MainMenu", Scene());
        Engine.Run(0.1f);
        Assert.Equal("SelectStage", Scene());
    }

    [Fact]
    public void ProfilePopupBlocksEscapeExitsRateGoes()
    {
        // ConfirmExit is registered so Escape can instantiate it by name.
        Engine.RegisterPrefab("ConfirmExit", Engine.Prefab("ConfirmExit"));
        GameObject start = Make("buttonStart", typeof(buttonStart)), rate = Make("buttonRateMyApp", typeof(buttonRateMyApp));
        // While an object tagged "Profile" exists, the start and rate buttons and Escape all do
        // nothing.
        GameObject popup = Make("CreateProfile");
        popup.tag = "Profile";
        Engine.Step();
        Press(start);
        Press(rate);
        Key(KeyCode.Escape);
        Engine.Run(0.5f);
        Assert.Equal(("MainMenu", true), (Scene(), rate != null));
        Assert.Null(GameObject.Find("ConfirmExit(Clone)"));
        Object.Destroy(popup);
        // Without the popup each Escape spawns a ConfirmExit, so two presses give two.
        Key(KeyCode.Escape);
        Key(KeyCode.Escape);
        Assert.Equal(2, Object.FindObjectsOfType<GameObject>().Count(g => g.name == "ConfirmExit(Clone)"));
        // The rate button destroys itself once pressed, and a rate button in a freshly loaded
        // MainMenu is gone after one frame.
        Press(rate);
        Engine.Step();
        Assert.True(rate == null);
        Engine.LoadScene("MainMenu", () => Make("buttonRateMyApp", typeof(buttonRateMyApp)));
        Engine.Step();
        Assert.Null(GameObject.Find("buttonRateMyApp"));
    }

    [Fact]
    public void TouchDragSlideAndMobileRelease()
    {
        UI();
        GameObject rate = At(Make("buttonRateMyApp", typeof(buttonRateMyApp)), 100, 100, 100);
        GameObject slider = Slider(out GameObject dots);
        // A touch that moves 40 units between began and ended does not press the rate button under
        // it.
        Touch(TouchPhase.Began, 100, 100);
        Touch(TouchPhase.Ended, 140, 100);
        Assert.True(rate != null);
        // On the default platform a 300-unit drag leaves the slider at -300 with no page dot
        // marked; on Android a 40-unit drag springs back to page 1 and marks its dot.
        Swipe(1500, 1200);
        Engine.Run(2f);
        Assert.Equal((-300f, ""), (X(slider), Dot(dots)));
        Application.platform = RuntimePlatform.Android;
        Swipe(1500, 1460);
        Engine.Run(2f);
        Assert.Equal((0f, "page1"), (X(slider), Dot(dots)));
    }

    [Fact]
    public void VersionOnCtrlOrThreeFingers()
    {
        GameObject version = Make("Version", typeof(TextMeshPro), typeof(Version));
        Assert.StartsWith("Game version : 1.0\n", Text(version));
        // The version text shows only with Left Ctrl held or exactly three touches; two touches
        // are not enough.
        foreach (var (ctrl, fingers) in new[] { (false, 2), (true, 0), (false, 3) })
        {
            Input.SetKey(KeyCode.LeftControl, ctrl);
            Input.SetTouches(new Touch[fingers]);
            Engine.Step();
            Assert.Equal(ctrl || fingers == 3, Shown(version));
        }
    }

    // job 4: stage select
    [Fact]
    public void SwipeDotsAndArrowsMovePages()
    {
        // On iPhone a 300-unit swipe left plays "menu_slide" and goes to page 2; pressing the page
        // 3 dot marks it at once and the slider reaches it within a second; buttonPrev with dir 5
        // then returns to page 2.
        Application.platform = RuntimePlatform.IPhonePlayer;
        UI();
        GameObject slider = Slider(out GameObject dots);
        GameObject back = Make("buttonPrev", typeof(menuSlideButton));
        Get<menuSlideButton>(back).dir = 5f;
        Swipe(1500, 1200);
        Assert.Contains(Sources(), a => a.clip.name == "menu_slide");
        Engine.Run(2f);
        Assert.Equal((-2048f, "page2"), (X(slider), Dot(dots)));
        Press(dots.transform.Find("page3").gameObject);
        Assert.Equal("page3", Dot(dots));
        Engine.Run(1f);
        Assert.Equal(-4096f, X(slider));
        Press(back);
        Engine.Run(2f);
        Assert.Equal((-2048f, "page2"), (X(slider), Dot(dots)));
    }

    [Fact]
    public void SliderSnapsOrSpringsBackIconsShrink()
    {
        GameObject slider = Slider(out _);
        // Icons at x 1524, 1524, 524 and 1104: only the first, in the default state, shrinks to
        // 0.75, while the DisableOnLeft one at the same x and the DisableOnRight one at 524 keep
        // scale 1.
        GameObject[] icons = new[] { 1524, 1524, 524, 1104 }.Select(x => At(Make("icon", typeof(sliderIconScaler)), x, 768)).ToArray();
        Get<sliderIconScaler>(icons[1]).scaleState = sliderIconScaler.ScaleStates.DisableOnLeft;
        Get<sliderIconScaler>(icons[2]).scaleState = sliderIconScaler.ScaleStates.DisableOnRight;
        Engine.Step();
        Assert.Equal(new[] { 0.75f, 1f, 1f, 1f }, icons.Select(i => i.transform.localScale.x));
        // Each drag is followed by an end with the given x speed: +200 from page 1 returns to 0,
        // -900 springs back to 0, and -1100 moves on to page 2 at -2048.
        foreach (var (drag, end, x) in new[] { (200f, 5f, 0f), (-900f, 1f, 0f), (-1100f, 0f, -2048f) })
        {
            slider.SendMessage("OnSlide", new Vector2(drag, 0));
            slider.SendMessage("OnEnded", new Vector3(end, 0, 0));
            Engine.Run(2f);
            Assert.Equal(x, X(slider));
        }
    }

    [Fact]
    public void StagesAndPrizesOpenByTotals()
    {
        // Saved gems for levels 1 to 3 total 6, and the 3 on level 151 are not counted; level 7 is
        // saved as enabled.
        Save(("1Almaz", 1), ("2Almaz", 2), ("3Almaz", 3), ("151Almaz", 3), ("1Kubok", 1), ("2Kubok", 2), ("7Enabled", 1));
        GameObject total = Make("Collected", typeof(menuTotalCounter));
        menuTotalCounter counter = Get<menuTotalCounter>(total);
        (counter.formatAlmaz, counter.formatKubok) = ("x{0}", "{0} of 150");
        Child(total, "textAlmazCount", typeof(TextMeshPro));
        Child(total, "textKubokCount", typeof(TextMeshPro));
        // A stage needing 6 gems opens with its collider on; one needing 7 stays locked, showing
        // its disabled part and the needed count "x7".
        GameObject open = Stage(6, 1), locked = Stage(7, 1);
        // Cup prizes open by the same totals (7 gems stays closed, 6 opens); level prizes open
        // only when their level is saved as enabled, so Scene7's opens and Scene8's does not. Each
        // prize keeps only the child named for its state.
        GameObject[] prizes = { Prize(7, 2, null), Prize(6, 2, null), Prize(0, 0, "Scene8"), Prize(0, 0, "Scene7") };
        Frames(2);
        Assert.Equal(("x6", "1 of 150"), (Text(total, "textAlmazCount"), Text(total, "textKubokCount")));
        Assert.Equal((true, false, true), (Shown(open, "StageEnabled"), Shown(open, "StageDisabled"), Get<Collider>(open).enabled));
        Assert.Equal((false, true, false), (Shown(locked, "StageEnabled"), Shown(locked, "StageDisabled"), Get<Collider>(locked).enabled));
        Assert.Equal("x7", Text(locked, "StageDisabled/textAlmazNeed"));
        Assert.Equal(new[] { "Closed", "Opened", "Closed", "Opened" }, prizes.Select(Children));
    }

    /// <summary>
    /// A stage needing almaz gems and kubok cups, with an enabled part and a disabled part that
    /// holds the need text.
    /// </summary>
    static GameObject Stage(int almaz, int kubok)
    {
        GameObject stage = Make("Stage", typeof(BoxCollider), typeof(stageEnabler));
        (Get<stageEnabler>(stage).needAlmaz, Get<stageEnabler>(stage).needKubok) = (almaz, kubok);
        Child(stage, "StageEnabled", typeof(MeshRenderer));
        Child(Child(stage, "StageDisabled", typeof(MeshRenderer)), "textAlmazNeed", typeof(TextMeshPro));
        return stage;
    }

    /// <summary>
    /// A cup prize when level is null, else a level prize; both start with "Opened" and "Closed"
    /// children, and the prize keeps only one of them.
    /// </summary>
    static GameObject Prize(int almaz, int kubok, string level)
    {
        GameObject prize = Make("prize", level == null ? typeof(prizeKubok) : typeof(prizeLevel));
        if (level != null) Get<prizeLevel>(prize).levelName = level;
        else (Get<prizeKubok>(prize).needAlmaz, Get<prizeKubok>(prize).needKubok) = (almaz, kubok);
        Child(prize, "Opened");
        Child(prize, "Closed");
        return prize;
    }

    static GameObject Nav(string name, string scene) { GameObject go = Make(name, typeof(menuNavigate)); Get<menuNavigate>(go).sceneName = scene; return go; }

    [Fact]
    public void NavigateFadesLoadsBackOnlyOnButtonBack()
    {
        // SelectLevel with an AlphaManager, a fading panel and two navigate buttons.
        Engine.LoadScene("SelectLevel", () =>
        {
            Make("AlphaManager", typeof(AlphaManager));
            Make("panel", typeof(tk2dSprite));
            Nav("buttonStage1", "Stage1");
            Nav("buttonBack", "SelectStage");
        });
        tk2dSprite panel = Get<tk2dSprite>(GameObject.Find("panel"));
        // After the buttonBack press and 0.6 seconds, Escape plays "menu_click"; 0.25 seconds
        // later the panel is mid-fade and SelectLevel is still active, and 0.3 seconds more lands
        // on SelectStage.
        Press(GameObject.Find("buttonBack"));
        Engine.Run(0.6f);
        Key(KeyCode.Escape);
        Assert.Contains(Sources(), a => a.clip.name == "menu_click");
        Engine.Run(0.25f);
        Assert.Equal("SelectLevel", Scene());
        Assert.InRange(panel.color.a, 0.1f, 0.9f);
        Engine.Run(0.3f);
        Assert.Equal("SelectStage", Scene());
        // In SelectStage the back button leads to MainMenu; Stage2 is scaled to 0.9 and Stage3's
        // StageEnabled renderer is off.
        Engine.LoadScene("SelectStage", () =>
        {
            Nav("buttonBack", "MainMenu");
            Nav("buttonStage2", "Stage2").transform.localScale = new Vector3(0.9f, 0.9f, 1);
            Get<Renderer>(Child(Nav("buttonStage3", "Stage3"), "StageEnabled", typeof(MeshRenderer))).enabled = false;
        });
        Engine.Run(0.6f);
        // Gamepad A after the Stage2 press leaves SelectStage in place, while gamepad B goes back
        // to MainMenu.
        Press(GameObject.Find("buttonStage2"));
        Hold(v => Input.SetButton("BUTTON_A", v));
        Assert.Equal("SelectStage", Scene());
        Hold(v => Input.SetButton("BUTTON_B", v));
        Assert.Equal("MainMenu", Scene());
    }

    // job 5: level select
    [Fact]
    public void GamepadSelectsAndAPlaysLevel()
    {
        // Only Scene2 is saved as enabled. With a gamepad connected, within ten frames the first
        // level is selected and scaled away from 1; a right push selects Scene2 and A loads it.
        Save(("2Enabled", 1));
        Input.SetJoystickNames("Gamepad");
        GameObject one = Level("Scene1"), two = Level("Scene2");
        Frames(10);
        Assert.True(one.transform.localScale.x != 1f && two.transform.localScale.x == 1f);
        Input.SetAxis("Horizontal", 1f);
        Engine.Step();
        Assert.True(Selected(two));
        Input.SetButton("BUTTON_A", true);
        Engine.Step();
        Assert.Equal("Scene2", Scene());
    }

    [Fact]
    public void LockNumberIconsOnlyOpenLoads()
    {
        // Level 1 shows its number and keeps only the number child; level 2 shows sprites
        // "slKubok2" and "slAlmaz3" from its saved 2 and 3; level 3, not enabled, gets the closed
        // background and keeps only its cup child.
        Save(("2Enabled", 1), ("2Kubok", 2), ("2Almaz", 3), ("3Kubok", 1));
        GameObject one = Level("Scene1"), two = Level("Scene2"), three = Level("Scene3");
        Frames(2);
        Assert.Equal(("1", "TMProNumber"), (Text(one, "TMProNumber"), Children(one)));
        Assert.Equal(("2", Id("slKubok2"), Id("slAlmaz3")), (Text(two, "TMProNumber"), Get<tk2dSprite>(two, "Kubok").spriteId, Get<tk2dSprite>(two, "Almaz").spriteId));
        Assert.Equal((Id("slClosedBG"), "Kubok"), (Get<tk2dSprite>(three).spriteId, Children(three)));
        // Pressing a locked level loads nothing; pressing an open one loads it a frame later.
        Press(three);
        Engine.Step();
        Assert.Equal("MainMenu", Scene());
        Press(two);
        Engine.Step();
        Assert.Equal("Scene2", Scene());
    }

    [Fact]
    public void GamepadOrderLockedRecentreRearm()
    {
        Save(("2Enabled", 1), ("10Enabled", 1));
        // With no joystick named, the held axis is ignored and the first level stays selected at
        // scale 1.
        Input.SetJoystickNames("");
        GameObject one = Level("Scene1"), ten = Level("Scene10"), three = Level("Scene3"), two = Level("Scene2");
        Input.SetAxis("Horizontal", 1f);
        Frames(5);
        Assert.Equal((true, 1f), (Selected(one), one.transform.localScale.x));
        Input.SetJoystickNames("Gamepad");
        // Buttons are made out of order but walked by number, skipping the locked Scene3: 1, 2,
        // 10. Pushing 0.9 moves to 2, holding it or easing to 0.2 stays, pushing 1 moves to 10, a
        // further push at the end stays, and -1 goes back to 2.
        foreach (var (axis, at) in new[] { (0.9f, two), (0.9f, two), (0.2f, two), (1f, ten), (0f, ten), (1f, ten), (0f, ten), (-1f, two) })
        {
            Input.SetAxis("Horizontal", axis);
            Engine.Step();
            Assert.True(Selected(at));
        }
        // START loads the selected level; held across the load into a new SelectLevel it does
        // nothing, and after its release A loads Scene1.
        Input.SetButton("BUTTON_START", true);
        Engine.Step();
        Assert.Equal("Scene2", Scene());
        Engine.LoadScene("SelectLevel", () => Level("Scene1"));
        Engine.Step();
        Assert.Equal("SelectLevel", Scene());
        Input.SetButton("BUTTON_START", false);
        Engine.Step();
        Input.SetButton("BUTTON_A", true);
        Engine.Step();
        Assert.Equal("Scene1", Scene());
    }
}
