using UnityEngine;


public class OceanMove : MonoBehaviour {

	private float StartPos;

	// Use this for initialization
	void Start () {
	
		StartPos = transform.position.y;
		
	}
	
	// Update is called once per frame
	void Update () {

		if(Master.Paused && !Master.Replay)
			return;
			
		// Follows the aircraft in x and z, but height moves only 1/100 of its altitude: at
		// altitude 500 the ocean sits 5 above its start.
		transform.position = new Vector3((Level.ActiveLevel.ActiveAircraft.transform.position.x),StartPos+(Level.ActiveLevel.ActiveAircraft.transform.position.y)/100f,Level.ActiveLevel.ActiveAircraft.transform.position.z);
	}
}
