/*
 * When the player leaves this trigger, sets NearCamera's angle and distance limits to either the
 * indoor or the outdoor values.
 */
using UnityEngine;

public class InOutDoorCamcontr : MonoBehaviour {
	public float InMinAng = 0 , InMaxAng = 85 , InMaxdistance = 4;
	public float OutMinAng = -40 , OutMaxAng = 80 , OutMaxdistance = 10;
	private NearCamera tpcam;
	private GameObject player;
	private GameObject CamObj;
	// Use this for initialization
	void Start () {
		CamObj = GameObject.Find("NearCamera");
	}
	
	/// <summary>
	/// Picks the In values if the player faces within 90° of this object's forward, and the Out
	/// values otherwise. The camera and player are fetched the first time they are needed.
	/// </summary>
	void OnTriggerExit () {
		if(tpcam == null)
		{
			tpcam = CamObj.GetComponent<NearCamera>();
			if(tpcam == null)
			{
				Debug.Log("kongkong");

			}
		}
		if(player == null)
		{
			player = Main.actorMgr.GetMajor().GetObject();
		}
		CheckParameter();
		float Ang = Vector3.Angle(player.transform.forward , transform.forward);
		if(Ang >= 0 && Ang < 90)
		{
			tpcam.SetCameraCanShu(InMinAng , InMaxAng , InMaxdistance);
		}
		else if(Ang >= 90 && Ang <= 180)
		{
			tpcam.SetCameraCanShu(OutMinAng , OutMaxAng , OutMaxdistance);
		}
	}

	/// <summary>
	/// Clamps the inspector values in place: angles to between -40 and 80 and distances to at most
	/// 10, so the default InMaxAng of 85 becomes 80.
	/// </summary>
	void CheckParameter()
	{
		if(InMaxAng > 80) 
		{
			InMaxAng  = 80;
		}
		if(InMinAng < -40)
		{
			InMinAng = -40;
		}
		if(OutMaxAng > 80)
		{
			OutMaxAng = 80;
			
		}
		if(OutMinAng < -40)
		{
			OutMinAng = -40;
		}
		if(InMaxdistance > 10)
		{
			InMaxdistance = 10;
		}
		if(OutMaxdistance > 10)
		{
			OutMaxdistance = 10;
		}
	}
}
