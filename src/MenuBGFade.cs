/*
 * Fades in this object's tk2dSprite each frame, raising alpha by fadeSpeed per real second up to
 * 0.4, so it keeps fading while time is paused.
 */
using UnityEngine;
 
public class MenuBGFade : MonoBehaviour
{
    public float alpha = 0f;
    public float fadeSpeed = 1f;
 
    void Start()
    {
 
    }
 
    void Update()
    {
        alpha += fadeSpeed * Time.unscaledDeltaTime;
        alpha = Mathf.Clamp (alpha, 0f, 0.4f);
 
        tk2dSprite sprite = GetComponent<tk2dSprite> ();
        if (sprite != null) {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
    }
}
