/*
 * Drives the help panel, options menu, debug menu, fades, platform-specific parts and text
 * components through scripted key, pad and axis input, frames and scene loads, then checks visible
 * state and stored PlayerPrefs values. Static helpers build prefabs in code. HelpPrefab lays out a
 * panel with a finger, a hidden cursor, a disable-help button and a close button 200 units to the
 * right. OptionsPrefab wires scrollbars and toggles into an optionsManager. The options tests keep
 * one order: register the OptionsMenu prefab, create the DebugMenu through DebugButton, then press
 * Escape through OpenOptions, which finds the spawned menu by its clone name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
    /// <summary>
    /// Local position is set after parenting, so x is an offset from the parent; HelpPrefab uses it
    /// to place buttonCloseHelp 200 units right of the panel origin, where a rightward pad push
    /// reaches it.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.right * x;
        return go;
    }

    /// <summary>
    /// Each call makes a fresh child object, so the returned component's gameObject is the child,
    /// not the parent passed in.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();
    static T Obj<T>(string name) where T : Component => Make(name, typeof(T)).GetComponent<T>();
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Unity names instantiated copies with a "(Clone)" suffix, so this is the menu spawned from
    /// the registered OptionsMenu prefab.
    /// </summary>
    const string Menu = "OptionsMenu(Clone)";
    /// <summary>
    /// GameObject.Find skips inactive objects, so Exists("Cursor") stays false while the prefab's
    /// cursor is deactivated, until the pad mode switches it on.
    /// </summary>
    static bool Exists(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Counts by exact name, so a second spawned menu shows as 2 where Exists would still only
    /// report true.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<GameObject>().Count(g => g.name == name);
    /// <summary>
    /// Sends OnButtonPressed straight to the first active object with that name, bypassing any
    /// touch or pad selection.
    /// </summary>
    static void Press(string name) => GameObject.Find(name).SendMessage("OnButtonPressed");
    /// <summary>
    /// The tests treat 1 as help switched off, and the options help toggle is expected to be on
    /// exactly when this value is 1.
    /// </summary>
    static int HelpOff => PlayerPrefs.GetInt("HelpDisabled");

    static void Escape() => Hold(on => Input.SetKey(KeyCode.Escape, on));
    static void PadA() => Hold(on => Input.SetButton("BUTTON_A", on));
    /// <summary>
    /// One push: the axis is held for a single step and zeroed for another, so selection code sees
    /// a release between pushes; holding the axis is checked separately in the pad test.
    /// </summary>
    static void Axis(float x) { Input.SetAxis("Horizontal", x); Engine.Step(); Input.SetAxis("Horizontal", 0); Engine.Step(); }

    /// <summary>
    /// The name parameter lets the same layout appear as SelectProfile or Other, which the debug
    /// menu test uses to see which open panels block the options menu. Finger starts active and
    /// Cursor inactive; with a pad attached the tests expect the reverse.
    /// </summary>
    static GameObject HelpPrefab(string name = "HelpNotepad") => Engine.Prefab(name, p =>
    {
        p.AddComponent<gameMenu>();
        Child(p, "Finger");
        Child(p, "Cursor").SetActive(false);
        // The disable-help button carries a sprite because its icon is checked to switch between
        // the X and V sprites as the stored flag flips.
        Add<tk2dSprite>(p, "buttonDisableHelp").gameObject.AddComponent<buttonDisableHelp>();
        Child(p, "buttonCloseHelp", 200).AddComponent<buttonCloseHelp>();
    });

    static GameObject OptionsPrefab() => Engine.Prefab("OptionsMenu", p =>
    {
        p.AddComponent<gameMenu>();
        // The five controls are separate children assigned to the manager's fields here; tests
        // read them back through the manager that OpenOptions returns.
        optionsManager m = p.AddComponent<optionsManager>();
        (m.music, m.sound) = (Add<tk2dUIScrollbar>(p, "music"), Add<tk2dUIScrollbar>(p, "sound"));
        m.soundToggle = Add<tk2dUIToggleButton>(p, "soundToggle");
        (m.fullscreen, m.help) = (Add<tk2dUIToggleButton>(p, "fullscreen"), Add<tk2dUIToggleButton>(p, "help"));
    });

    /// <summary>
    /// Needs the OptionsMenu prefab registered and a DebugMenu present to react to Escape. The one
    /// frame lets the menu spawn before the lookup, and if none appeared, Find returns null and
    /// GetComponent throws.
    /// </summary>
    static optionsManager OpenOptions() { Escape(); Frames(1); return Get<optionsManager>(Menu); }

    static void DebugButton(GameObject help)
    {
        // A null help prefab leaves the debug menu with no help panel to open, which keeps the
        // panel out of the first-run and settings tests.
        Engine.Build(() => { DebugMenu menu = Obj<DebugMenu>("buttonOptions"); menu.tag = "Button"; menu.helpPrefab = help; });
        // After this frame, with a help prefab and help not disabled, the help panel already
        // exists.
        Frames(1);
    }

    [Fact]
    public void HelpAnswersThePadThenEscapeOpensOptionsThatStoreSettings()
    {
        // Registered first so that Escape has a prefab to spawn later in this test.
        Engine.RegisterPrefab("OptionsMenu", OptionsPrefab());
        // A joystick name puts the help panel into pad mode: the cursor is shown and the finger
        // removed.
        Input.SetJoystickNames("Pad");
        DebugButton(HelpPrefab());
        Assert.True(Exists("HelpNotepad(Clone)") && Exists("Cursor") && !Exists("Finger"));

        // The first A press acts on the initially selected disable-help button at the origin and
        // stores 1.
        PadA();
        Assert.Equal(1, HelpOff);
        // A push right moves the selection to buttonCloseHelp at x 200, so the next A closes the
        // panel.
        Axis(1);
        PadA();
        Assert.False(Exists("HelpNotepad(Clone)"));

        optionsManager m = OpenOptions();
        // The toggle is on because the help panel stored 1 just before.
        Assert.True(m.help.IsOn);
        m.music.Value = 0.8f;
        m.help.Click();
        m.fullscreen.Click();
        // The scrollbar and help toggle write their PlayerPrefs values immediately, with no
        // separate save step.
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0, HelpOff);
        // Switching to fullscreen also sets the width to 2048; leaving it gives 1024 by 768 in the
        // settings test.
        Assert.True(Screen.fullScreen && Screen.width == 2048);
    }

    [Fact]
    public void FirstRunOptionsLeaveHelpShownAtTheNextLevelStart()
    {
        Engine.RegisterPrefab("OptionsMenu", OptionsPrefab());
        DebugButton(null);
        // On a first run the toggle starts off, and opening options does not switch help off: the
        // next DebugMenu still spawns the panel.
        Assert.False(OpenOptions().help.IsOn);
        DebugButton(HelpPrefab());
        Assert.True(Exists("HelpNotepad(Clone)"));
    }

    [Fact]
    public void DebugMenuOpensOptionsOnlyWhenAllowedAndOpenMenusBlockIt()
    {
        // An empty OptionsMenu prefab is enough, because this test only counts spawned menus.
        Engine.RegisterPrefab("OptionsMenu", Engine.Prefab("OptionsMenu"));
        // With help disabled the DebugMenu creates no panel, so nothing stands in the way of
        // Escape.
        PlayerPrefs.SetInt("HelpDisabled", 1);
        DebugButton(HelpPrefab());
        Assert.False(Exists("HelpNotepad(Clone)"));

        GameObject profile = Make("CreateProfile");
        // An object tagged Profile blocks Escape, so no menu appears until it is destroyed.
        profile.tag = "Profile";
        Escape();
        Assert.Equal(0, Count(Menu));
        Object.Destroy(profile);
        Escape();
        // After Escape and a resume message with false, exactly one menu exists.
        Engine.SendToAll("OnApplicationPause", false);
        Assert.Equal(1, Count(Menu));

        // SelectProfile is created on Android and Other on desktop Linux; with no pad attached
        // both show a finger and neither a cursor.
        Application.platform = RuntimePlatform.Android;
        Object select = Object.Instantiate(HelpPrefab("SelectProfile"));
        Frames(1);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Object other = Object.Instantiate(HelpPrefab("Other"));
        Frames(1);
        Assert.True(Count("Finger") == 2 && !Exists("Cursor"));
        // While those panels are open, neither a pause message nor pressing buttonOptions adds a
        // menu; once they are gone, a pause message opens a second one beside the first.
        Engine.SendToAll("OnApplicationPause", true);
        Press("buttonOptions");
        Assert.Equal(1, Count(Menu));
        Object.Destroy(select);
        Object.Destroy(other);
        Frames(1);
        Engine.SendToAll("OnApplicationPause", true);
        Assert.Equal(2, Count(Menu));

        // With help enabled again, DebugMenuEx shows the help panel on press and the menu count
        // stays at two.
        PlayerPrefs.SetInt("HelpDisabled", 0);
        Obj<DebugMenuEx>("buttonOptionsEx").helpPrefab = HelpPrefab();
        Frames(1);
        Press("buttonOptionsEx");
        Assert.True(Exists("HelpNotepad(Clone)") && Count(Menu) == 2);
    }

    [Fact]
    public void OptionsFollowStoredValuesScreenChangesAndSmallScreens()
    {
        // Values are stored before the menu opens so the controls must load them; SoundEnabled 0
        // with the sound toggle expected on means that toggle reads on when sound is off.
        PlayerPrefs.SetFloat("MusicVolume", 0.3f);
        PlayerPrefs.SetFloat("SoundVolume", 0.6f);
        PlayerPrefs.SetInt("SoundEnabled", 0);
        PlayerPrefs.SetInt("HelpDisabled", 0);
        SoundManager.GetInstance();
        Screen.fullScreen = true;
        Engine.RegisterPrefab("OptionsMenu", OptionsPrefab());
        DebugButton(null);
        optionsManager m = OpenOptions();
        Assert.Equal(new[] { 0.3f, 0.6f }, new[] { m.music.Value, m.sound.Value });
        Assert.True(m.soundToggle.IsOn && m.fullscreen.IsOn && !m.help.IsOn);

        m.sound.Value = 0.2f;
        // The sound scrollbar writes SoundVolume and sets AudioListener.volume to the same 0.2.
        Assert.True(PlayerPrefs.GetFloat("SoundVolume") == 0.2f && AudioListener.volume == 0.2f);
        m.fullscreen.Click();
        Frames(1);
        Assert.True(!Screen.fullScreen && Screen.width == 1024 && Screen.height == 768);
        // A fullscreen change made outside the menu shows on the toggle after one frame.
        Screen.fullScreen = true;
        Frames(1);
        Assert.True(m.fullscreen.IsOn);

        Object.Destroy(m.gameObject);
        // With only an 800 by 600 resolution available, the reopened menu's fullscreen field reads
        // as null and the width is 2048.
        Screen.resolutions = new[] { new Resolution { width = 800, height = 600 } };
        m = OpenOptions();
        Assert.True(m.fullscreen == null && Screen.width == 2048);
    }

    [Fact]
    public void HelpButtonsFlipTheStoredValueWithIconsAndCloseTheirPanel()
    {
        // With help disabled, the buttonHelp renderer is shown and the disable-help icon uses the
        // X sprite.
        PlayerPrefs.SetInt("HelpDisabled", 1);
        Renderer help = Make("buttonHelp", typeof(MeshRenderer), typeof(buttonHelp)).GetComponent<Renderer>();
        Object panel = Object.Instantiate(HelpPrefab());
        Frames(1);
        tk2dSprite icon = Get<tk2dSprite>("buttonDisableHelp");
        Assert.True(help.enabled && icon.spriteId == icon.GetSpriteIdByName("X"));

        // The first press switches the icon to V; after SetDisabled is sent, another press leaves
        // the stored flag at 0.
        Press("buttonDisableHelp");
        Assert.Equal(icon.GetSpriteIdByName("V"), icon.spriteId);
        icon.SendMessage("SetDisabled");
        Press("buttonDisableHelp");
        Assert.Equal(0, HelpOff);
        // Two presses on buttonHelp hide and then show its renderer, and the second leaves the
        // flag at 1.
        Press("buttonHelp");
        Assert.False(help.enabled);
        Press("buttonHelp");
        Assert.True(help.enabled && HelpOff == 1);

        // A close button outside any panel records the real time of its press in
        // TouchManager.lastFireTime; the panel's own close button destroys the panel but leaves
        // this lone object.
        GameObject lone = Make("lone", typeof(buttonCloseHelp));
        Press("lone");
        Assert.Equal(Time.realtimeSinceStartup, TouchManager.lastFireTime);
        Press("buttonCloseHelp");
        Frames(1);
        Assert.True(lone && !panel);
    }

    [Fact]
    public void PadSelectionMovesOneStepPerPushAndOnePressPerHold()
    {
        GameObject panel = (GameObject)Object.Instantiate(HelpPrefab());
        // The extra button at x 100 sits between the disable button at 0 and the close button at
        // 200, so horizontal pushes step through three positions.
        Child(panel, "middle", 100).AddComponent<baseGamepadButton>();
        Frames(1);
        // Without joystick names the A button does nothing here.
        PadA();
        Assert.Equal(0, HelpOff);

        Input.SetJoystickNames("Pad");
        // Held for four frames, A counts as a single press, storing 1 once; after a release the
        // next press stores 0 again.
        Input.SetButton("BUTTON_A", true);
        Frames(4);
        Assert.Equal(1, HelpOff);
        Input.SetButton("BUTTON_A", false);
        Frames(1);
        PadA();
        Assert.Equal(0, HelpOff);

        // A held axis moves only one step over three frames; the Axis(0) release lets the next
        // push move on to the close button.
        Input.SetAxis("Horizontal", 1);
        Frames(3);
        Assert.Equal("middle", baseGamepad.selected.name);
        Axis(0);
        Axis(1);
        Assert.Equal("buttonCloseHelp", baseGamepad.selected.name);
        Axis(-1);
        Assert.Equal("middle", baseGamepad.selected.name);
        // buttonCloseHelp keeps a scale of one after the selection leaves it.
        Assert.Equal(Vector3.one, Get<Transform>("buttonCloseHelp").localScale);
    }

    [Fact]
    public void IPhoneSceneLoadAddsSidesDropsOtherPlatformsAndFadesIn()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Engine.RegisterPrefab("BoardSides", Engine.Prefab("BoardSides"));
        // This platform object is built before the scene load; the loaded scene adds a second
        // rescaler, also named platform.
        Engine.Build(() => Make("platform", typeof(platformSpecificSelector), typeof(iPhoneRescaler)));
        Frames(1);
        Engine.LoadScene("Scene12", () =>
        {
            foreach (string n in new[] { "Board", "Standalone", "Android", "iOS" }) Make(n);
            Make("platform", typeof(iPhoneRescaler));
            Make("Camera", typeof(CameraScript));
            Make("AlphaManager", typeof(AlphaManager));
            Add<tk2dTextMesh>(Make("buttonRestart", typeof(tk2dSprite)), "label");
        });
        Frames(1);
        // On iPhone only the iOS part stays, and BoardSides is spawned once even with two
        // rescalers present.
        Assert.True(Exists("iOS") && !Exists("Standalone") && !Exists("Android"));
        Assert.Single(Object.FindObjectsOfType<GameObject>(), g => g.name == "BoardSides(Clone)");
        // Right after the load the restart button is nearly transparent and its label's alpha
        // matches; a second later the label is opaque and the last GUI colour alpha is about 0.3,
        // reaching 0 three seconds after that.
        float alpha = Get<tk2dSprite>("buttonRestart").color.a;
        Assert.True(alpha > 0 && alpha < 0.1f && Get<tk2dTextMesh>("label").committedColor.a == alpha);
        Engine.Run(1);
        Assert.Equal(1f, Get<tk2dTextMesh>("label").committedColor.a);
        Assert.InRange(GUI.lastColor.a, 0.29f, 0.32f);
        Engine.Run(3);
        Assert.Equal(0f, GUI.lastColor.a);
    }

    [Fact]
    public void PlatformPartsFollowThePlatformAndMenusGetSidesUnderBG()
    {
        GameObject[] p = { Engine.Prefab("ios"), Engine.Prefab("android"), Engine.Prefab("webgl"), Engine.Prefab("standalone") };
        // OSXEditor is expected to pick the standalone prefab; each loaded scene must hold exactly
        // one clone, the one at the same index as the platform.
        RuntimePlatform[] platforms = { RuntimePlatform.IPhonePlayer, RuntimePlatform.Android, RuntimePlatform.WebGLPlayer, RuntimePlatform.OSXEditor };
        for (int i = 0; i < 4; i++)
        {
            Application.platform = platforms[i];
            Engine.LoadScene("Menu" + i, () => { var c = Obj<platformSpecificCreator>("c"); (c.ios, c.android, c.webgl, c.standalone) = (p[0], p[1], p[2], p[3]); });
            Frames(1);
            Assert.Equal(p[i].name + "(Clone)", Object.FindObjectsOfType<GameObject>().Single(g => g.name.EndsWith("(Clone)")).name);
        }

        Engine.RegisterPrefab("Sides", Engine.Prefab("Sides"));
        Application.platform = RuntimePlatform.Android;
        // Made outside the scene builders; the later loads on Android and Windows show which of
        // the Standalone, Android and iOS parts remain.
        Make("keep", typeof(platformSpecificSelector), typeof(iPhoneRescaler));
        Frames(1);
        string[] parts = { "Standalone", "Android", "iOS" };
        Engine.LoadScene("MainMenu", () => { Make("buttonBG"); foreach (string n in parts) Make(n); });
        Frames(1);
        Assert.Equal(new[] { false, true, false }, parts.Select(Exists));
        // Under Android on MainMenu, buttonBG gains a child named BG.
        Assert.True(Exists("buttonBG/BG"));

        Application.platform = RuntimePlatform.WindowsPlayer;
        Engine.LoadScene("DreamDale", () => { Make("BG"); foreach (string n in parts) Make(n); Make("mover", typeof(iPhoneButtonMover)).transform.position = Vector3.right; });
        Frames(1);
        Assert.Equal(new[] { true, false, false }, parts.Select(Exists));
        // On Windows the existing BG gets no children, and the iPhoneButtonMover leaves its object
        // at the position set in the scene.
        Assert.True(GameObject.Find("BG").transform.childCount == 0 && GameObject.Find("mover").transform.position == Vector3.right);
    }

    [Fact]
    public void FadesGoOffOutAndEndWhilePausesHoldScaledTime()
    {
        Engine.Build(() =>
        {
            Make("AlphaManager", typeof(tk2dSprite), typeof(AlphaManager)).GetComponent<AlphaManager>().isVisibleOnStart = true;
            Add<tk2dTextMesh>(Make("a", typeof(tk2dSprite)), "text").gameObject.AddComponent<copyAlphaFromParent>();
            foreach (string n in new[] { "raw", "BG" }) Make(n, typeof(tk2dSprite));
            Make("Camera", typeof(CameraScript));
        });
        // The raw sprite loses its collection before the first frame; it stays opaque through
        // FadeOff and then follows FadeOut.
        Get<tk2dSprite>("raw").Collection = null;
        Frames(1);
        // Alpha order is a, raw, AlphaManager, BG, as indexed in the assertions below.
        float[] Alphas() => new[] { "a", "raw", "AlphaManager", "BG" }.Select(n => Get<tk2dSprite>(n).color.a).ToArray();
        Assert.Single(GameObject.Find("text").GetComponents<copyAlphaFromParent>());
        Assert.Equal(1f, Alphas()[0]);

        // FadeOff zeroes only a and its text child; raw, the manager's own sprite and BG stay at
        // 1.
        GameObject.Find("AlphaManager").SendMessage("FadeOff");
        Assert.Equal(new[] { 0f, 1f, 1f, 1f }, Alphas());
        Assert.Equal(0f, Get<tk2dTextMesh>("text").committedColor.a);
        GameObject.Find("AlphaManager").SendMessage("FadeOut");
        // A quarter second into FadeOut, the raw sprite is near half alpha.
        Engine.Run(0.25f);
        Assert.InRange(Alphas()[1], 0.45f, 0.55f);

        CameraScript cam = Get<CameraScript>("Camera");
        int done = 0;
        cam.fadeCompleteDelegate = () => done++;
        // The fade-complete delegate fires once per finished fade; the overlay alpha ends at 0.5
        // after FadeIn and at 0 after FadeOut.
        cam.FadeIn();
        Engine.Run(1.8f);
        Assert.True(done == 1 && GUI.lastColor.a == 0.5f);
        cam.FadeOut();
        Engine.Run(1.8f);
        Assert.True(done == 2 && GUI.lastColor.a == 0f);

        // With timeScale lowered to 0.5, a second later the pause object has restored it to 1 and
        // is destroyed; a second autoPause beside a MenuBGFade instead sets it to 0 and dims that
        // sprite to 0.4.
        GameObject pause = Make("pause", typeof(autoPause), typeof(DestroyOnAndroid));
        Time.timeScale = 0.5f;
        Engine.Run(1);
        Assert.True(Time.timeScale == 1f && !pause);
        Make("pause", typeof(autoPause));
        tk2dSprite dim = Make("dim", typeof(tk2dSprite), typeof(MenuBGFade)).GetComponent<tk2dSprite>();
        Engine.Run(1);
        Assert.True(Time.timeScale == 0f && dim.color.a == 0.4f);
    }

    [Fact]
    public void TextFollowsItsParentSpriteAndShowsWhatItIsSent()
    {
        GameObject parent = Make("parent", typeof(tk2dSprite));
        parent.GetComponent<tk2dSprite>().color = new Color(1, 0, 0, 0.5f);
        // stringAlphaTweak gives the TextMeshPro the parent's whole colour, while
        // copyAlphaFromParent keeps the text mesh's own green and takes only the parent's 0.5
        // alpha.
        TMPro.TextMeshPro tweak = Add<stringAlphaTweak>(parent, "tweak").gameObject.AddComponent<TMPro.TextMeshPro>();
        tk2dTextMesh copy = Add<copyAlphaFromParent>(parent, "copy").gameObject.AddComponent<tk2dTextMesh>();
        copy.color = Color.green;
        // This text has copyAlphaFromParent but no sprite parent, and it keeps alpha 1 after
        // SetText.
        tk2dTextMesh menu = Make("menu", typeof(tk2dTextMesh), typeof(menuText), typeof(copyAlphaFromParent)).GetComponent<tk2dTextMesh>();
        profileButton p = Obj<profileButton>("profile");
        (p.textOut, p.textOver) = (Add<tk2dTextMesh>(p.gameObject, "out"), Add<tk2dTextMesh>(p.gameObject, "over"));
        Frames(1);
        Assert.Equal(new Color(1, 0, 0, 0.5f), tweak.color);
        Assert.Equal(new Color(0, 1, 0, 0.5f), copy.committedColor);
        // Both profile texts start as "test"; after SetProfileName with "Ann", an object named Ann
        // exists.
        Assert.Equal(new[] { "test", "test" }, new[] { p.textOut.committedText, p.textOver.committedText });

        menu.SendMessage("SetText", "Play");
        p.SendMessage("SetProfileName", "Ann");
        Frames(1);
        Assert.True(menu.committedText == "Play" && menu.committedColor.a == 1f && Exists("Ann"));
    }
}
