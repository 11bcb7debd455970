using UnityEngine;

/// <summary>
/// Counts lives down and shows the sprite named Lives plus the count, such as Lives2.
/// </summary>
public class Lives : MonoBehaviour {

	public int iLives = 3;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	}

	public bool DecLives()
	{
		// The count stops at zero, so further calls keep showing Lives0 and return false.
		if (iLives > 0)
		{
			iLives--;
		}
		tk2dSprite tkSpr = GetComponent<tk2dSprite>();
		tkSpr.spriteId = tkSpr.GetSpriteIdByName("Lives"+iLives.ToString("0"));
		return IsLive();
	}

	public bool IsLive()
	{
		if (iLives < 1)
			return false;
		return true;
	}
}
