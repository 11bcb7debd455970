using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class OptionsTests : GameTest
{
    static GameObject Child(GameObject parent, string name, float x = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, 0, 0);
        return go;
    }

    static GameObject HelpPrefab(string name = "HelpNotepad") => Engine.Prefab(name, p =>
    {
        p.AddComponent<gameMenu>();
        Child(p, "Finger");
        Child(p, "Cursor").SetActive(false);
        Child(p, "buttonDisableHelp").AddComponent<tk2dSprite>().gameObject.AddComponent<buttonDisableHelp>();
        Child(p, "buttonCloseHelp", 200).AddComponent<buttonCloseHelp>();
    });

    static GameObject OptionsPrefab() => Engine.Prefab("OptionsMenu", p =>
    {
        p.AddComponent<gameMenu>();
        optionsManager m = p.AddComponent<optionsManager>();
        m.music = Child(p, "music").AddComponent<tk2dUIScrollbar>();
        m.sound = Child(p, "sound").AddComponent<tk2dUIScrollbar>();
        m.soundToggle = Child(p, "soundToggle").AddComponent<tk2dUIToggleButton>();
        m.fullscreen = Child(p, "fullscreen").AddComponent<tk2dUIToggleButton>();
        m.help = Child(p, "help").AddComponent<tk2dUIToggleButton>();
    });

    static bool Exists(string name) => GameObject.Find(name) != null;
    static int Count(string name) => Object.FindObjectsOfType<GameObject>().Count(g => g.name == name);
    static void Press(string name) => GameObject.Find(name).SendMessage("OnButtonPressed");

    static void Hold(Action<bool> set)
    {
        set(true); Engine.Step(); set(false); Engine.Step();
    }

    static void PadA() => Hold(on => Input.SetButton("BUTTON_A", on));
    static void Axis(float x) { Input.SetAxis("Horizontal", x); Engine.Step(); Input.SetAxis("Horizontal", 0); Engine.Step(); }

    static GameObject Options() => GameObject.Find("OptionsMenu(Clone)");

    static optionsManager OpenOptions()
    {
        Hold(on => Input.SetKey(KeyCode.Escape, on));
        Frames(1);
        return Options().GetComponent<optionsManager>();
    }

    static DebugMenu DebugButton(GameObject help)
    {
        DebugMenu menu = null;
        Engine.Build(() => { GameObject b = Make("buttonOptions", typeof(DebugMenu)); b.tag = "Button"; menu = b.GetComponent<DebugMenu>(); menu.helpPrefab = help; });
        Frames(1);
        return menu;
    }

    [Fact]
    public void HelpAtStartAnswersThePadThenEscapeOpensOptionsThatStoreSettings()
    {
        Engine.RegisterPrefab("OptionsMenu", OptionsPrefab());
        Input.SetJoystickNames("Pad");
        DebugButton(HelpPrefab());
        Assert.True(Exists("HelpNotepad(Clone)") && Exists("Cursor") && !Exists("Finger"));
        Press("buttonOptions");
        Assert.Null(Options());

        PadA();
        Assert.Equal(1, PlayerPrefs.GetInt("HelpDisabled"));
        Axis(1);
        PadA();
        Frames(1);
        Assert.False(Exists("HelpNotepad(Clone)"));

        optionsManager m = OpenOptions();
        Assert.True(m.help.IsOn);
        Assert.Equal(0.55f, m.music.Value);
        m.music.Value = 0.8f;
        m.help.Click();
        m.fullscreen.Click();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0, PlayerPrefs.GetInt("HelpDisabled"));
        Assert.True(Screen.fullScreen && Screen.width == 2048);
    }

    [Fact]
    public void DebugMenuOpensOptionsOnlyWhenAllowed()
    {
        Engine.RegisterPrefab("OptionsMenu", Engine.Prefab("OptionsMenu"));
        PlayerPrefs.SetInt("HelpDisabled", 1);
        DebugMenu menu = DebugButton(HelpPrefab());
        Assert.False(Exists("HelpNotepad(Clone)"));

        GameObject profile = Make("CreateProfile");
        profile.tag = "Profile";
        Hold(on => Input.SetKey(KeyCode.Escape, on));
        Assert.Equal(0, Count("OptionsMenu(Clone)"));
        Object.Destroy(profile);
        Hold(on => Input.SetKey(KeyCode.Escape, on));
        Assert.Equal(1, Count("OptionsMenu(Clone)"));

        Engine.SendToAll("OnApplicationPause", false);
        Assert.Equal(1, Count("OptionsMenu(Clone)"));
        menu.SendMessage("SetDisabled");
        Engine.SendToAll("OnApplicationPause", true);
        Press("buttonOptions");
        Assert.Equal(1, Count("OptionsMenu(Clone)"));
        menu.SendMessage("SetEnabled");
        Engine.SendToAll("OnApplicationPause", true);
        Assert.Equal(2, Count("OptionsMenu(Clone)"));

        PlayerPrefs.SetInt("HelpDisabled", 0);
        Make("buttonOptionsEx", typeof(DebugMenuEx)).GetComponent<DebugMenuEx>().helpPrefab = HelpPrefab();
        Frames(1);
        Press("buttonOptionsEx");
        Assert.True(Exists("HelpNotepad(Clone)"));
        Assert.Equal(2, Count("OptionsMenu(Clone)"));
    }

    [Fact]
    public void MenusDisableButtonsWhileOpenAndShowCursorHintsOnlyOffAndroid()
    {
        Engine.RegisterPrefab("OptionsMenu", Engine.Prefab("OptionsMenu"));
        DebugButton(null);
        Application.platform = RuntimePlatform.Android;
        GameObject select = (GameObject)Object.Instantiate(HelpPrefab("SelectProfile"));
        Frames(1);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Object.Instantiate(HelpPrefab("Other"));
        Frames(1);
        Assert.Equal(2, Count("Finger"));
        Assert.False(Exists("Cursor"));

        Press("buttonOptions");
        Assert.Equal(0, Count("OptionsMenu(Clone)"));
        Object.Destroy(select);
        Object.Destroy(GameObject.Find("Other(Clone)"));
        Frames(1);
        Press("buttonOptions");
        Assert.Equal(1, Count("OptionsMenu(Clone)"));
    }

    [Fact]
    public void OptionsFollowStoredValuesScreenChangesAndSmallScreens()
    {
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
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("SoundVolume"));
        Assert.Equal(0.2f, AudioListener.volume);
        m.fullscreen.Click();
        Frames(1);
        Assert.True(!Screen.fullScreen && Screen.width == 1024 && Screen.height == 768);
        Screen.fullScreen = true;
        Frames(1);
        Assert.True(m.fullscreen.IsOn);

        Object.Destroy(Options());
        Screen.resolutions = new[] { new Resolution { width = 800, height = 600 } };
        m = OpenOptions();
        Assert.True(m.fullscreen == null && Screen.width == 2048);
        m.help.Click();
        Assert.Equal(1, PlayerPrefs.GetInt("HelpDisabled"));
    }

    [Fact]
    public void HelpButtonsFlipTheStoredValueWithTheirIcons()
    {
        PlayerPrefs.SetInt("HelpDisabled", 1);
        GameObject help = Make("buttonHelp", typeof(MeshRenderer), typeof(buttonHelp));
        GameObject panel = (GameObject)Object.Instantiate(HelpPrefab());
        Frames(1);
        tk2dSprite icon = GameObject.Find("buttonDisableHelp").GetComponent<tk2dSprite>();
        Assert.True(help.GetComponent<Renderer>().enabled);
        Assert.Equal(icon.GetSpriteIdByName("X"), icon.spriteId);

        Press("buttonDisableHelp");
        Assert.Equal(icon.GetSpriteIdByName("V"), icon.spriteId);
        icon.SendMessage("SetDisabled");
        Press("buttonDisableHelp");
        Assert.Equal(0, PlayerPrefs.GetInt("HelpDisabled"));
        Press("buttonHelp");
        Assert.False(help.GetComponent<Renderer>().enabled);
        Press("buttonHelp");
        Assert.True(help.GetComponent<Renderer>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("HelpDisabled"));

        GameObject lone = Make("lone", typeof(buttonCloseHelp));
        Engine.Run(0.5f);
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
        Child(panel, "middle", 100).AddComponent<baseGamepadButton>();
        Frames(1);
        PadA();
        Assert.Equal(0, PlayerPrefs.GetInt("HelpDisabled"));

        Input.SetJoystickNames("Pad");
        Input.SetButton("BUTTON_A", true);
        Frames(3);
        Assert.Equal(1, PlayerPrefs.GetInt("HelpDisabled"));
        Input.SetButton("BUTTON_A", false);
        Frames(1);
        PadA();
        Assert.Equal(0, PlayerPrefs.GetInt("HelpDisabled"));

        Input.SetAxis("Horizontal", 1);
        Frames(3);
        Assert.Equal("middle", baseGamepad.selected.name);
        Input.SetAxis("Horizontal", 0);
        Frames(1);
        Axis(1);
        Assert.Equal("buttonCloseHelp", baseGamepad.selected.name);
        Assert.NotEqual(Vector3.one, baseGamepad.selected.transform.localScale);
        Axis(-1);
        Assert.Equal("middle", baseGamepad.selected.name);
        Assert.Equal(Vector3.one, GameObject.Find("buttonCloseHelp").transform.localScale);
    }
}
