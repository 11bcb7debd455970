/*
 * Tests profile management. The constructor registers the four profile dialogs as prefabs under
 * their Resources paths and builds the menu's Profile button with its Username label. Each test
 * seeds profile folders under dataPath with StartWith and steps a frame so startup code sees them.
 * It then opens dialogs with OpenList, drives their tk2d items and text input, and checks the
 * folders, the label and the stored "profileName". Dialog finds a dialog's live clone by its
 * prefab name plus "(Clone)". Click and OpenList step one frame so the controllers have reacted
 * before anything is asserted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Profiles: the dialogs are built the way their prefabs hold them and registered for Resources.Load; the menu holds
// "Standalone/Profile" (ButtonSelectProfile) with its "Username" label (TextMeshPro + updateProfileName).
public class ProfileTests : GameTest
{
    /// <summary>
    /// Read from the label built in the constructor; the tests compare it with the profile they
    /// expect to be current.
    /// </summary>
    readonly TMPro.TextMeshPro username;

    public ProfileTests()
    {
        // Create and Rename share one layout from EditDialog and differ only in the controller
        // component wired into it.
        Engine.RegisterPrefab("Controls/CreateProfile", EditDialog("CreateProfile", typeof(createProfileController)));
        Engine.RegisterPrefab("Controls/RenameProfile", EditDialog("RenameProfile", typeof(renameProfileController)));
        Engine.RegisterPrefab("Controls/DeleteProfile", Engine.Prefab("DeleteProfile", root =>
        {
            deleteProfileController d = root.AddComponent<deleteProfileController>();
            d.okButton = Add<tk2dUIItem>(root, "OK");
            d.cancelButton = Add<tk2dUIItem>(root, "Cancel");
            d.profileName = Add<tk2dTextMesh>(root, "Name");
        }));
        Engine.RegisterPrefab("Controls/SelectProfile", Engine.Prefab("SelectProfile", root =>
        {
            profileController pc = root.AddComponent<profileController>();
            pc.createProfile = Add<tk2dUIItem>(root, "Create");
            pc.renameProfile = Add<tk2dUIItem>(root, "Rename");
            pc.deleteProfile = Add<tk2dUIItem>(root, "Delete");
            tk2dUIScrollableArea area = Add<tk2dUIScrollableArea>(root, "ScrollArea");
            area.scrollBar = Add<tk2dUIScrollbar>(root, "Scrollbar");
            GameObject content = Child(area.gameObject, "Content");
            // The list box sits under Content inside the scroll area; profile radio buttons are
            // looked up below the SelectProfile clone, and their y positions and the area's
            // ContentLength are checked.
            pc.profileList = Child(content, "ListBox", typeof(tk2dUIToggleButtonGroup), typeof(profileListBox))
                .GetComponent<tk2dUIToggleButtonGroup>();
        }));
        Engine.RegisterPrefab("Controls/RadioBtn", Engine.Prefab("RadioBtn", root =>
        {
            root.AddComponent<tk2dUIToggleButton>();
            profileButton pb = root.AddComponent<profileButton>();
            pb.textOut = Add<tk2dTextMesh>(root, "TextOut");
            pb.textOver = Add<tk2dTextMesh>(root, "TextOver");
        }));
        // label is assigned inside the Build callback and read right after it, so Build has to run
        // the callback before returning or the next line fails.
        GameObject label = null;
        Engine.Build(() =>
        {
            GameObject profile = Child(new GameObject("Standalone"), "Profile", typeof(ButtonSelectProfile));
            label = Child(profile, "Username", typeof(TMPro.TextMeshPro), typeof(updateProfileName));
        });
        username = label.GetComponent<TMPro.TextMeshPro>();
    }

    [Fact]
    public void FirstRunOpensCreateWithTheUserNameAndCancelDisabled()
    {
        // No folders exist yet, so one frame is enough for the Create dialog to come up on its
        // own.
        Frames(1);

        Assert.Equal(Environment.UserName, Dialog("CreateProfile").GetComponentInChildren<tk2dUITextInput>().Text);
        Assert.False(Shown("CreateProfile", "Cancel"));
        Assert.True(Shown("CreateProfile", "CancelDisabled"));
        Assert.True(Shown("CreateProfile", "OK"));
    }

    [Fact]
    public void CreateMakesTheFolderShowsAndStoresTheNameAndCloses()
    {
        StartWith("Bob");
        OpenList();
        Click("SelectProfile", "Create");
        // Cancel is live here because a profile already exists, and closing the dialog this way
        // leaves Bob's folder as the only one.
        Click("CreateProfile", "Cancel");
        Assert.Null(Dialog("CreateProfile"));
        Assert.Single(Directory.GetDirectories(dataPath));

        OpenList();
        Click("SelectProfile", "Create");
        Type("CreateProfile", "Dave");
        Click("CreateProfile", "OK");

        Assert.True(Folder("Dave"));
        Assert.Equal("Dave", username.text);
        Assert.Equal("Dave", PlayerPrefs.GetString("profileName"));
        Assert.Null(Dialog("CreateProfile"));
    }

    [Fact]
    public void CreateValidatesTheName()
    {
        StartWith("Bob");
        OpenList();
        Click("SelectProfile", "Create");
        Assert.False(Shown("CreateProfile", "OK"));
        Assert.True(Shown("CreateProfile", "OKDisabled"));

        // Each pass first types a valid name so OK is known to be live, which shows that the bad
        // name is what turns it off; the list covers empty text, an existing name in other letter
        // cases, and whitespace only.
        foreach (string bad in new[] { "", "bob", "BOB", " ", new string(' ', 10) })
        {
            Type("CreateProfile", "Bobby");
            Assert.True(Shown("CreateProfile", "OK"));
            Assert.False(Shown("CreateProfile", "OKDisabled"));
            Type("CreateProfile", bad);
            Assert.False(Shown("CreateProfile", "OK"), "OK live for '" + bad + "'");
            Assert.True(Shown("CreateProfile", "OKDisabled"));
        }
    }

    [Fact]
    public void ListHasOneRadioButtonPerProfileWithTheCurrentOneSelected()
    {
        StartWith("Bob", "Carol", "Dave");
        PlayerPrefs.SetString("profileName", "Carol");
        OpenList();

        tk2dUIToggleButton[] buttons = Buttons();
        Assert.Equal(new[] { "Bob", "Carol", "Dave" }, buttons.Select(b => b.name).OrderBy(n => n));
        // Rows step down 60 units each, so the three buttons sit at 0, -60 and -120.
        Assert.Equal(new[] { 0f, -60f, -120f }, buttons.Select(b => b.transform.localPosition.y));
        Assert.Equal(new[] { "Carol" }, buttons.Where(b => b.IsOn).Select(b => b.name));
        Assert.Equal("Dave", Button("Dave").GetComponent<profileButton>().textOut.committedText);
        tk2dUIScrollableArea area = Dialog("SelectProfile").GetComponentInChildren<tk2dUIScrollableArea>();
        // With only three profiles no scroll bar is expected, neither linked to the area nor
        // anywhere in the dialog.
        Assert.Null(area.scrollBar);
        Assert.Null(Dialog("SelectProfile").GetComponentInChildren<tk2dUIScrollbar>());
        Assert.NotNull(Dialog("SelectProfile").transform.Find("Create"));

        Button("Dave").Click();
        Assert.Equal("Dave", username.text);
        Assert.Equal("Dave", PlayerPrefs.GetString("profileName"));
        Assert.Equal(dataPath + "/Dave", ProfileManager.GetCurrentProfileFolder());
    }

    [Fact]
    public void TenProfilesHideCreateAndScroll()
    {
        StartWith(Enumerable.Range(1, 10).Select(i => "P" + i).ToArray());
        OpenList();

        Assert.Null(Dialog("SelectProfile").transform.Find("Create"));
        Assert.Equal(10, Buttons().Length);
        tk2dUIScrollableArea area = Dialog("SelectProfile").GetComponentInChildren<tk2dUIScrollableArea>();
        // Ten rows at 60 units each give the 600 of content length that makes the scroll bar
        // appear.
        Assert.Equal(600f, area.ContentLength);
        Assert.NotNull(area.scrollBar);
    }

    [Fact]
    public void RenameRenamesTheSelectedProfileAndReopensTheList()
    {
        StartWith("Bob", "Carol");
        PlayerPrefs.SetString("profileName", "Bob");
        OpenList();
        Click("SelectProfile", "Rename");
        Assert.Equal("Bob", Dialog("RenameProfile").GetComponentInChildren<tk2dUITextInput>().Text);
        Assert.False(Shown("RenameProfile", "OK"));
        // "carol" differs from the existing "Carol" only in case, and OK is expected to stay off
        // for it.
        Type("RenameProfile", "carol");
        Assert.False(Shown("RenameProfile", "OK"));

        Type("RenameProfile", "Alice");
        Click("RenameProfile", "OK");

        Assert.False(Folder("Bob"));
        Assert.True(Folder("Alice"));
        Assert.Equal("Alice", username.text);
        Assert.Null(Dialog("RenameProfile"));
        Assert.True(Button("Alice").IsOn);
    }

    [Fact]
    public void DeleteRemovesTheProfileAndTheLastOneForcesCreate()
    {
        StartWith("Bob", "Carol");
        PlayerPrefs.SetString("profileName", "Carol");
        OpenList();
        Click("SelectProfile", "Delete");
        Assert.Equal("Carol", Dialog("DeleteProfile").GetComponentInChildren<tk2dTextMesh>().text);
        Click("DeleteProfile", "Cancel");
        Assert.Null(Dialog("DeleteProfile"));
        Assert.True(Folder("Carol"));

        Click("SelectProfile", "Delete");
        // The OK item is clicked without Click's frame step, so the next checks see the state
        // right after the delete and before any frame runs.
        Dialog("DeleteProfile").transform.Find("OK").GetComponent<tk2dUIItem>().Click();
        Assert.False(Folder("Carol"));
        // The label is expected to be empty at first; after one frame the list reopens and shows
        // Bob as current.
        Assert.Equal("", username.text);
        Frames(1);
        // The reopened list finds no stored name and shows its first profile.
        Assert.Equal(new[] { "Bob" }, Buttons().Select(b => b.name));
        Assert.Equal("Bob", username.text);

        // Deleting the last profile is expected to close the list and bring up Create with Cancel
        // swapped for its disabled sprite.
        Click("SelectProfile", "Delete");
        Click("DeleteProfile", "OK");
        Assert.False(Folder("Bob"));
        Assert.Null(Dialog("SelectProfile"));
        Assert.False(Shown("CreateProfile", "Cancel"));
        Assert.True(Shown("CreateProfile", "CancelDisabled"));
    }

    // ----- helpers -----

    static GameObject EditDialog(string name, Type controller)
    {
        // CancelDisabled is added inactive, so a fresh dialog shows Cancel; OKDisabled starts
        // active like the other parts.
        return Engine.Prefab(name, root =>
        {
            Component c = root.AddComponent(controller);
            Wire(c, "okButton", Add<tk2dUIItem>(root, "OK"), "okDisabled", Add<tk2dSprite>(root, "OKDisabled"),
                "cancelButton", Add<tk2dUIItem>(root, "Cancel"), "cancelDisabled", Add<tk2dSprite>(root, "CancelDisabled", false),
                "editBox", Add<tk2dUITextInput>(root, "EditBox"));
        });
    }

    /// <summary>
    /// Takes alternating field names and values; each name must be a public field on the
    /// component's type, or GetField returns null and SetValue throws.
    /// </summary>
    static void Wire(Component c, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2) c.GetType().GetField((string)pairs[i]).SetValue(c, pairs[i + 1]);
    }

    /// <summary>
    /// Creates a child object named name holding a new T, sets it active or inactive as asked, and
    /// returns that component.
    /// </summary>
    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        GameObject go = Child(parent, name, typeof(T));
        go.SetActive(active);
        return go.GetComponent<T>();
    }

    void StartWith(params string[] profiles)
    {
        foreach (string p in profiles) Directory.CreateDirectory(Path.Combine(dataPath, p));
        Frames(1);
    }

    bool Folder(string name) { return Directory.Exists(Path.Combine(dataPath, name)); }

    static void OpenList()
    {
        GameObject.Find("Standalone/Profile").SendMessage("OnButtonPressed");
        Frames(1);
    }

    static GameObject Dialog(string name) { return GameObject.Find(name + "(Clone)"); }

    /// <summary>
    /// Reads activeSelf, the child's own flag, so a child counts as shown even when a parent is
    /// inactive.
    /// </summary>
    static bool Shown(string dialog, string part) { return Dialog(dialog).transform.Find(part).gameObject.activeSelf; }

    static void Click(string dialog, string item)
    {
        Dialog(dialog).transform.Find(item).GetComponent<tk2dUIItem>().Click();
        Frames(1);
    }

    static void Type(string dialog, string text) { Dialog(dialog).GetComponentInChildren<tk2dUITextInput>().TypeText(text); }

    static tk2dUIToggleButton[] Buttons() { return Dialog("SelectProfile").GetComponentsInChildren<tk2dUIToggleButton>(); }

    /// <summary>
    /// Single throws when no button or more than one button has the name, which makes a missing or
    /// duplicated profile fail the test.
    /// </summary>
    static tk2dUIToggleButton Button(string name) { return Buttons().Single(b => b.name == name); }
}
