/*
 * SetActive gives the BallInHole frame to the tk2dSprite whose name matches, and the Hole frame to
 * every other tk2dSprite here, this object's own included.
 */
using UnityEngine;
 
public class pageController : MonoBehaviour
{
    public GameObject slider;
    public GameObject hole;
 
    // Use this for initialization
    void Start ()
    {
 
    }
 
    // Update is called once per frame
    void Update ()
    {
 
    }

    void SetActive (string _name)
    {
        tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite> ();
        foreach (tk2dSprite spr in sprites)
        {
            if (spr.name == _name)
            {
                spr.spriteId = spr.GetSpriteIdByName ("BallInHole");
            }
            else
            {
                spr.spriteId = spr.GetSpriteIdByName ("Hole");
            }
        }
    }
}
