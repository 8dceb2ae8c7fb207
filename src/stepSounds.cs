/*
 * A trigger volume that sets the footstep sound of the player, or of an entering enemy with one of
 * three names, to changeSoundTo.
 */
using UnityEngine;

public class stepSounds : MonoBehaviour {

public string changeSoundTo;

void  OnTriggerEnter ( Collider col  ){
	if (col.gameObject.name == "viking_base"){
		col.GetComponent<rigidbodyController>().stepSound = changeSoundTo;
	}
	if (col.gameObject.name == "badViking1" || col.gameObject.name == "troll" || col.gameObject.name == "drake"){
		col.GetComponent<badViking>().stepSound = changeSoundTo;
	}
}
}
