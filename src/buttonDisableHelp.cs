/*
 * Toggle for the saved HelpDisabled preference. Start reads it and shows X when it is nonzero or V
 * when it is zero. Each press flips it between 0 and 1, updates the icon and saves it. SetDisabled
 * locks the toggle.
 */
using UnityEngine;

public class buttonDisableHelp : baseGamepadButton {
    
    float timer = 0;

    private int myValue = 0;
    private bool myEnable = true;

    // Use this for initialization
    public void Start() {
        myValue = PlayerPrefs.GetInt("HelpDisabled", 0);
        UpdateIcon();

        base.Start();
        this.obj = transform;
    }

    // Update is called once per frame
    void Update() {
        timer += Time.deltaTime;
        base.Update();
    }

    void OnButtonPressed() {
        if (myEnable) {
            if (myValue != 0) {
                myValue = 0;
            } else {
                myValue = 1;
            }
            UpdateIcon();
            PlayerPrefs.SetInt("HelpDisabled", myValue);
        }
    }

    void UpdateIcon() {
        tk2dSprite sprite = GetComponent<tk2dSprite>();
        if (myValue != 0) {
            sprite.spriteId = sprite.GetSpriteIdByName("X");
        } else  {
            sprite.spriteId = sprite.GetSpriteIdByName("V");
        }
    }

    void SetDisabled()
    {
        myEnable = false;
    }
}
