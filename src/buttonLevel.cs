/*
 * Level-select tile for the scene in levelName. Start reads saved progress from
 * PreviewLabs.PlayerPrefs. A level without a nonzero Enabled flag shows a closed sprite, stays
 * inactive and skips base.Start. Unlocked tiles show the level number, and cup and diamond badges
 * show grades 1 to 3 or are removed at 0. With a joystick, the selected tile pulses and starts its
 * level on A or START.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class buttonLevel : baseGamepad
{
    public string levelName;

    void Start() {
        // Scene1 is always marked unlocked, so the first tile is playable even with no saved
        // progress.
        PreviewLabs.PlayerPrefs.SetInt("Scene1Enabled", 1);

        int value = PreviewLabs.PlayerPrefs.GetInt(levelName + "Enabled", 0);
        tk2dSprite sprite = GetComponent<tk2dSprite>();
        if ((value == 0) && (sprite != null)) {            
            sprite.spriteId = sprite.GetSpriteIdByName("slClosedBG");
            this.myActive = false;
        } else {
            base.Start();
        }

        Transform child = transform.Find("TMProNumber");
        if (child != null) {
            if (myActive) {
                TextMeshPro text = child.GetComponent<TextMeshPro>();
                if (text != null) {
                    // For example, Scene12 shows 12.
                    string name = levelName.Replace("Scene", string.Empty);
                    text.text = name;
                }
            } else {
                Destroy(child.gameObject);    
            }
        }

        //Kubok
        int kubok = PreviewLabs.PlayerPrefs.GetInt(levelName + "Kubok", 0);
        Transform kubokChild = transform.Find("Kubok");
        if (kubokChild != null) {
            tk2dSprite s = kubokChild.GetComponent<tk2dSprite>();
            // A value above 3 keeps the child with its default sprite; only 0 removes it.
            if ((s != null) && (kubok > 0) && (kubok < 4)) {
                s.spriteId = s.GetSpriteIdByName("slKubok" + kubok);
            }
            if (kubok == 0) {
                Destroy(kubokChild.gameObject);
            }
        }

        //Almaz
        int almaz = PreviewLabs.PlayerPrefs.GetInt(levelName + "Almaz", 0);
        Transform almazChild = transform.Find("Almaz");
        if (almazChild != null) {
            tk2dSprite s = almazChild.GetComponent<tk2dSprite>();
            if ((s != null) && (almaz > 0) && (almaz < 4)) {
                s.spriteId = s.GetSpriteIdByName("slAlmaz" + almaz);
            }
            if (almaz == 0) {
                Destroy(almazChild.gameObject);
            }
        }
    }

    /// <summary>
    /// Orders tiles by level number relative to the selected one: Scene12 against a selected Scene5
    /// gives 7. With no selected buttonLevel it returns 0. It throws FormatException if a name is
    /// not "Scene" followed by digits.
    /// </summary>
    public override int MyCompare()
    {
        int level1 = int.Parse(levelName.Replace("Scene", string.Empty));

        buttonLevel bl = selected as buttonLevel;
        if (bl == null) {
            return 0;
        }

        int level2 = int.Parse(bl.levelName.Replace("Scene", string.Empty));

        return level1 - level2;
    }

    void Update () {
        if (!baseGamepadSingleton.UseJoystick)
        {
            return;
        }

        if (selected == this)
        {
            // Scale pulses between 0.95 and 1.05, about 0.64 cycles per second.
            float scale = 1f + Mathf.Sin(Time.timeSinceLevelLoad * 4f) * 0.05f;            
            transform.localScale = new Vector3(scale, scale, 1f);

            if (!JoystickControlEx()) {
                JoystickControl();
            }
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    public bool JoystickControlEx()
    {
        if (!buttonActive)
        {
            return false;
        }

        if (Input.GetButton("BUTTON_A") || Input.GetButton("BUTTON_START"))
        {            
            // Clears buttonActive so a held button does not fire again every frame.
            buttonActive = false;
            OnButtonPressed();
            return true;
        }

        return false;
    }

    public override void OnButtonPressed() {
        // Locked tiles ignore presses.
        if (myActive) {
            SoundManager.PlayAudio("menu_click");
            SceneManager.LoadScene(levelName);
        }
    }
}
