using UnityEngine;

/// <summary>
/// While enabled, casts a ray each frame along the object's local up axis against the Default layer
/// only. It stretches the sliced sprite to the hit distance and kills a ball the beam hits, with a
/// spark and a sound. MyEnabled(false) destroys the laser, and true does nothing.
/// </summary>
public class Laser : MonoBehaviour {

	public GameObject iskraPrefab;
	public bool myEnabled = true;

	void Start () 
	{
	}
	
	void Update () 
	{
		if (myEnabled)
		{
			RaycastHit hit;
			Ray ray = new Ray ();
			ray.origin = transform.position;
			ray.direction = transform.rotation * new Vector3(0.0f, 10.0f, 0.0f);
			
			int layerMask = 1 << LayerMask.NameToLayer ("Default");
			
			if (Physics.Raycast (ray, out hit, 10000.0f, layerMask))
			{
				Vector3 origin = transform.position;
				Vector3 endPoint = hit.point;
				float lenght = (endPoint - origin).magnitude;
				
				tk2dSlicedSprite sprite = GetComponent<tk2dSlicedSprite>();
				if (sprite != null)
				{
					Vector2 dim = sprite.dimensions;
					dim.y = lenght;
					sprite.dimensions = dim;
				}

				if (hit.collider.name.StartsWith("Ball"))
				{
					// The spark faces back along the surface normal. For example, a normal of
					// (1,0) gives atan2(0,-1), which is 180 degrees.
					float angleCollision = Mathf.Atan2(-hit.normal.y, -hit.normal.x);
					Quaternion rot = Quaternion.AngleAxis(angleCollision * Mathf.Rad2Deg, Vector3.forward);
					Instantiate(iskraPrefab, hit.point + new Vector3(0.0f, 0.0f, -3.0f), rot);
					// SetDead and the sound repeat on every frame the beam stays on the ball.
					hit.collider.gameObject.SendMessage("SetDead");
					SoundManager.PlayAudio("ball_dead_laser");
				}
			}
		}
	}

	public void MyEnabled(bool a_value)
	{
		if (a_value == false)
		{
			Destroy(gameObject);
		}
	}
}
