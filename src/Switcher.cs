/*
 * On the first collision with an object whose name starts with Ball, the switch plays its sound
 * and shows its off animation or TumblerOn sprite. It then acts on each linked object: Lighting
 * and Laser are switched off, DoorGear and Door are enabled, and the Door is sent AudioPlay. The
 * switch fires only once, because myEnabled is cleared and this class never sets it back.
 */
using System;
using UnityEngine;


public class Switcher : MonoBehaviour
{
    public GameObject[] objects;
    bool myEnabled = true;

    void Start()
    {
    }


    void Update()
    {
    }


    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name.StartsWith("Ball"))
        {
            if (myEnabled)
            {
                myEnabled = false;
                GetComponent<AudioSource>().Play();

                tk2dAnimatedSprite anim = GetComponent<tk2dAnimatedSprite>();
                if (anim)
                {
                    anim.Play("Off");
                }

                tk2dSprite spr = GetComponent<tk2dSprite>();
                if (spr)
                {
                    // Only a TumblerOff frame is swapped, and any other frame stays as it is.
                    if (spr.spriteId == spr.GetSpriteIdByName("TumblerOff"))
                    {
                        spr.spriteId = spr.GetSpriteIdByName("TumblerOn");
                    }
                }

                // Every entry is checked for all four component types, and each one found is
                // applied.
                for (int i = 0; i < objects.Length; i++)
                {
                    Lighting l = objects[i].GetComponent<Lighting>();
                    if (l != null)
                    {
                        l.MyEnable(false);
                    }

                    DoorGear dg = objects[i].GetComponent<DoorGear>();
                    if (dg != null)
                    {
                        dg.myEnabled = true;
                    }

                    Door d = objects[i].GetComponent<Door>();
                    if (d != null)
                    {
                        d.myEnabled = true;
                        d.SendMessage("AudioPlay");
                    }

                    Laser laser = objects[i].GetComponent<Laser>();
                    if (laser != null)
                    {
                        laser.MyEnabled(false);
                    }
                }
            }
        }
    }
}
