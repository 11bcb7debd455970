using UnityEngine;

/// <summary>
/// Plays a randomly chosen clip from clips each time an object whose name starts with Ball
/// collides, since the integer Random.Range excludes clips.Length.
/// </summary>
public class hisSound : MonoBehaviour {

	public bool pitch;
	public AudioClip[] clips = new AudioClip[] {};

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.name.StartsWith("Ball"))
		{
			SoundManager.PlayAudio(clips[Random.Range(0, clips.Length)]);
		}
	}
}
