/*
 * Turns a marker to face the Main Camera and scales it with distance: scale is (distance+500)/400,
 * so 300 units gives 2.
 */
using UnityEngine;

public class marker : MonoBehaviour {

	GameObject camera;
	
	void Start () {
		camera = GameObject.Find("Main Camera");
	}
	
	void Update () {
		float distance = Vector3.Distance (transform.position, camera.transform.position);
		float distanceNear = distance+500;
		float distanceMain = distanceNear/400;
		
		transform.localScale = new Vector3(distanceMain, distanceMain, distanceMain);
		transform.LookAt(camera.transform);
	}
}
