/*
 * Runs when a stage's results screen starts. It hides the screen's sprites by zeroing their alpha
 * and unlocks the current and next stage in saved preferences. It then sets the trophy sprite from
 * the lives left and saves the Kubok and Almaz results, unless the stage already holds the best
 * record. InitSounds plays the win sounds one after another, calls GetAlmazCount to remove Almaz
 * icons, and adds one crystal sound for each icon that stays. Every key comes from the scene name,
 * which must be "Scene" followed by an integer.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class StatMenu : MonoBehaviour
{
    private bool bestRecord = false;

    void Start()
    {
        // Set alphas to zero
        tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
        foreach (var sprite in sprites)
        {
            Color col = sprite.color;
            col.a = 0;
            sprite.color = col;
            sprite.useAnimationCurve = true;
        }

        // Enable current and next stage
        string current = SceneManager.GetActiveScene().name.Replace("Scene", string.Empty);
        int next = int.Parse(current);
        PlayerPrefs.SetInt("Scene" + next + "Enabled", 1);
        next++;
        PlayerPrefs.SetInt("Scene" + next + "Enabled", 1);

        int kubok = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Kubok", 0);
        int almaz = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Almaz", 0);

        // Kubok 1 with Almaz 3 counts as the best record, and when it is set neither saved value
        // is overwritten below.
        if (kubok == 1 && almaz == 3)
        {
            bestRecord = true;
        }

        GameObject lives = GameObject.Find("Lives");
        Transform TransformKubok = transform.Find("Kubok");

        if ((lives != null) && (TransformKubok != null))
        {
            Lives l = lives.GetComponent<Lives>();
            tk2dSprite kubokSprite = TransformKubok.GetComponent<tk2dSprite>();

            if ((l != null) && (kubokSprite != null))
            {
                int livesLeft = l.iLives;
                // Lives 0, 1 and 2 pick mKubok3, mKubok2 and mKubok1, so 2 lives left gives
                // mKubok1. Any other count destroys the sprite component.
                if ((livesLeft > -1) && (livesLeft < 3))
                {
                    kubokSprite.spriteId = kubokSprite.GetSpriteIdByName("mKubok" + (3 - livesLeft));
                }
                else
                {
                    Destroy(kubokSprite);
                }

                if (!bestRecord)
                {
                    // Saves 3 minus the lives left, so 3 lives stores 0. This runs even when the
                    // lives are outside 0 to 2.
                    PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Kubok", 3 - livesLeft);
                }
            }
        }

        PreSaveAlmazCount();
        GameCenterNew.TestForAchivs();

        StartCoroutine(InitSounds());
    }

    int GetAlmazCount()
    {
        // Each object still tagged Almaz removes one icon, starting from Almaz3: one left removes
        // Almaz3, and three left remove all three. Zero, or more than three, removes none. The
        // three icon children must exist for the counts that need them.
        GameObject[] almazes = GameObject.FindGameObjectsWithTag("Almaz");

        if (almazes.Length == 1)
        {
            Destroy(transform.Find("Almaz3").gameObject);
        }
        else if (almazes.Length == 2)
        {
            Destroy(transform.Find("Almaz2").gameObject);
            Destroy(transform.Find("Almaz3").gameObject);
        }
        else if (almazes.Length == 3)
        {
            Destroy(transform.Find("Almaz1").gameObject);
            Destroy(transform.Find("Almaz2").gameObject);
            Destroy(transform.Find("Almaz3").gameObject);
        }

        if (!bestRecord)
        {
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Almaz", 3 - almazes.Length);
            PlayerPrefs.Flush();
        }

        return almazes.Length;
    }

    void PreSaveAlmazCount()
    {
        // Saves the same value GetAlmazCount later saves, so it is stored before
        // GameCenterNew.TestForAchivs is called in Start and before InitSounds reaches
        // GetAlmazCount one second later.
        GameObject[] almazes = GameObject.FindGameObjectsWithTag("Almaz");
        if (!bestRecord)
        {
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Almaz", 3 - almazes.Length);
            PlayerPrefs.Flush();
        }
    }

    IEnumerator InitSounds()
    {
        SoundManager.PlayAudio("win", 0.8f);
        yield return new WaitForSeconds(1.0f);
        SoundManager.PlayAudio("win_kubok", 1.0f);
        // With 3 objects left the sequence ends after the trophy sound. With 2 left it plays one
        // crystal sound, with 1 left two, and with 0 left all three.
        int count = GetAlmazCount();

        if (count == 3)
        { 
            yield break; 
        }

        yield return new WaitForSeconds(0.5f);
        SoundManager.PlayAudio("win_crystal_1", 0.8f);

        if (count == 2)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.15f);
        SoundManager.PlayAudio("win_crystal_2", 0.8f);

        if (count == 1)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.15f);
        SoundManager.PlayAudio("win_crystal_3", 0.8f);
    }
}
