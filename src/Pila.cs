/*
 * Spins this object about z at speed degrees per second. When a Ball collides, it spawns
 * iskraPrefab at the contact, sends SetDead to the ball and plays a sound.
 */
using UnityEngine;
 
public class Pila : MonoBehaviour
{
    float angle;
     
    public GameObject iskraPrefab;

    public float speed = -500;
         
    void Start ()
    {
 
    }
     
    void Update ()
    {
        angle += Time.deltaTime*speed;
        transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);
    }

    void OnCollisionEnter (Collision other)
    {
        if (other.gameObject.name.StartsWith ("Ball"))
        {
            Vector3 impactNormal = other.contacts [0].normal;
            Vector3 impactPoint = other.contacts [0].point;

            // The spawn is rotated about z to the heading of the negated first contact normal and
            // placed -3 on z from the contact point.
            float angle = Mathf.Atan2 (-impactNormal.y, -impactNormal.x);
            Quaternion rotation = Quaternion.AngleAxis (Mathf.Rad2Deg*angle, Vector3.forward);

            Instantiate (iskraPrefab, impactPoint + new Vector3 (0, 0, -3), rotation);

            other.collider.gameObject.SendMessage ("SetDead");
            SoundManager.PlayAudio ("ball_dead_saw");
        }
    }
}
