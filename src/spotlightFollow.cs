/*
 * Keeps this object's x fixed and copies the player object's y and z every physics step.
 */
using UnityEngine;

public class spotlightFollow : MonoBehaviour {
GameObject player;

// Use this for initialization
void Start () {
	player = GameObject.Find("viking_base");
}

void FixedUpdate () {
	transform.position = new Vector3(transform.position.x, player.transform.position.y, player.transform.position.z);
}
	
}
