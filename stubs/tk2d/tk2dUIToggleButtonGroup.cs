// Stand-in for 2D Toolkit's UI toggle button group (tk2dUIToggleButtonGroup): one selected button at a time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    [SerializeField] tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
    [SerializeField] int selectedIndex = -1;

    public tk2dUIToggleButton[] ToggleBtns
    {
        get { return toggleBtns ?? (toggleBtns = new tk2dUIToggleButton[0]); }
        set
        {
            toggleBtns = value ?? new tk2dUIToggleButton[0];
            foreach (tk2dUIToggleButton b in toggleBtns)
                if (b != null) b.Group = this;
        }
    }

    /// <summary>Index of the selected button in ToggleBtns, -1 for none. Setting it changes no button; Setup applies it.</summary>
    public int SelectedIndex
    {
        get { return selectedIndex; }
        set { selectedIndex = value; }
    }

    public tk2dUIToggleButton SelectedToggleButton
    {
        get
        {
            tk2dUIToggleButton[] btns = ToggleBtns;
            if (selectedIndex < 0 || selectedIndex >= btns.Length)
                return null;
            return btns[selectedIndex];
        }
    }

    /// <summary>Adds buttons not yet in the group, after the ones it has.</summary>
    public void AddNewToggleButtons(tk2dUIToggleButton[] buttons)
    {
        List<tk2dUIToggleButton> list = new List<tk2dUIToggleButton>(ToggleBtns);
        if (buttons != null)
            foreach (tk2dUIToggleButton b in buttons)
                if (b != null && !list.Contains(b))
                    list.Add(b);
        ToggleBtns = list.ToArray();
    }

    /// <summary>Sets the selected button on and the others off, without firing OnToggle.</summary>
    public void Setup()
    {
        tk2dUIToggleButton[] btns = ToggleBtns;
        for (int i = 0; i < btns.Length; i++)
        {
            if (btns[i] == null) continue;
            btns[i].Group = this;
            btns[i].SetOnWithoutEvent(i == selectedIndex);
        }
    }

    void Awake()
    {
        foreach (tk2dUIToggleButton b in ToggleBtns)
            if (b != null) b.Group = this;
    }

    internal int IndexOf(tk2dUIToggleButton button)
    {
        return Array.IndexOf(ToggleBtns, button);
    }

    // A click on a member: the others go off, then it goes on (OnToggle fires for each change).
    internal void Select(tk2dUIToggleButton button)
    {
        int index = IndexOf(button);
        if (index < 0) return;
        selectedIndex = index;
        tk2dUIToggleButton[] btns = ToggleBtns;
        for (int i = 0; i < btns.Length; i++)
            if (i != index && btns[i] != null)
                btns[i].IsOn = false;
        button.IsOn = true;
    }
}
