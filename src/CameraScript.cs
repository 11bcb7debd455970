/*
 * Draws a full-screen fade texture from OnGUI with alpha moving between 0 and maxAlpha, and calls
 * fadeCompleteDelegate when a fade ends. FadeIn, FadeOut and FadeInOut only set the state,
 * starting alpha and direction; OnGUI moves alpha and detects the end. Start runs a FadeInOut when
 * the scene opens.
 */
using UnityEngine;
using WellFired;

public class CameraScript : MonoBehaviour
{
    public delegate void FadeCompleteDelegate();

    public float fadeSpeed = 0.3f; 		// ускорение фэйда
    public int depth = -1000; 			// глубина объекта, на котором будем полноэкранный эффект
    public float maxAlpha = 0.5f;	// максимальная альфа для фэйда

    public Texture2D fadeTexture;		// текстура фэйда 

    private FadeState state = FadeState.None;
    private float alpha = 0.0f; 		// текущая альфа
    private float fadeDir = -1f; 		// 1 для фэйда, -1 для возвращения в норму

    public FadeCompleteDelegate fadeCompleteDelegate;

    private enum FadeState
    {
        None, // ничего не фэйдим
        FadeIn,
        FadeOut,
        FadeInOut,
    }

    // Use this for initialization
    void Awake()
    {
        // Resets DiamondScript's static count each time a scene with this camera loads.
        DiamondScript.count = 0;
    }

    void Start()
    {
        Application.targetFrameRate = 0;

        FadeInOut();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        if (state == FadeState.None)
        {
            return;
        }
        // Each call moves alpha by fadeSpeed per second in the direction of fadeDir, clamped to
        // 0..maxAlpha; with the defaults, a 16 ms frame adds 0.3 * 0.016 = 0.0048.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp(alpha, 0.0f, maxAlpha);
        Color newColor = GUI.color;
        newColor.a = alpha;
        GUI.color = newColor;
        GUI.depth = depth;
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), fadeTexture);

        if (alpha >= maxAlpha)
        {
            // FadeIn ends at full alpha and drops straight back to 0, so the overlay disappears on
            // completion; FadeInOut instead turns around and fades down.
            if (state == FadeState.FadeIn)
            {
                state = FadeState.None;
                alpha = 0.0f;
                if (fadeCompleteDelegate != null)
                {
                    fadeCompleteDelegate();
                }
            }
            else if (state == FadeState.FadeInOut)
            {
                fadeDir = -1.0f;
            }
        }
        else if (alpha <= 0.0f)
        {
            // FadeOut and the second half of FadeInOut both end here and notify the delegate.
            alpha = 0.0f;
            state = FadeState.None;
            if (fadeCompleteDelegate != null)
            {
                fadeCompleteDelegate();
            }
        }
    }

    public void FadeIn()
    {
        state = FadeState.FadeIn;
        alpha = 0.0f;
        fadeDir = 1.0f;
    }

    public void FadeOut()
    {
        state = FadeState.FadeOut;
        alpha = maxAlpha;
        fadeDir = -1.0f;
    }

    public void FadeInOut()
    {
        state = FadeState.FadeInOut;
        alpha = 0.0f;
        fadeDir = 1.0f;
    }
}
