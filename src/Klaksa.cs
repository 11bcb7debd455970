using UnityEngine;

/// <summary>
/// Sends OffOil to a collider named Barier when it enters and OnOil when it leaves. The call goes
/// through its barierOnOil component when present, otherwise by message.
/// </summary>
public class Klaksa : MonoBehaviour {

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.StartsWith("Barier"))
		{
			barierOnOil barier = other.gameObject.GetComponent<barierOnOil>();
			if (barier != null)
				barier.OffOil();
			else
				other.gameObject.SendMessage("OffOil");
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name.StartsWith("Barier"))
		{
			barierOnOil barier = other.gameObject.GetComponent<barierOnOil>();
			if (barier != null)
				barier.OnOil();
			else
				other.gameObject.SendMessage("OnOil");
		}
	}
}
