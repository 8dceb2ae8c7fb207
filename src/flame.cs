/*
 * Trigger zone that acts when an object named viking_base with hearts at zero or above enters it.
 * It removes a heart unless the player is already marked hit, pushes the player up and backward,
 * and attaches a flame object.
 */
using UnityEngine;

public class flame : MonoBehaviour {
	public GameObject flameObject;
	
	
	
	void OnTriggerEnter (Collider col) {
		
		if(col.gameObject.name == "viking_base")
		{ 
				
			playerGUI playerCode = col.collider.gameObject.GetComponent<playerGUI>();
			if(playerCode.hearts > -1)
			{
				// The isHit check stops a player who is already hit from losing another heart
				// here, but the flags and the flame below still apply.
				if(!col.collider.gameObject.GetComponent<rigidbodyController>().isHit)
				{
					
					playerCode.hearts--;
					col.collider.rigidbody.velocity = Vector3.zero;
					
					col.collider.rigidbody.AddForce(transform.up * 7, ForceMode.VelocityChange);
					col.collider.rigidbody.AddForce(col.collider.gameObject.transform.forward * -5, ForceMode.VelocityChange);
				}
				col.collider.gameObject.GetComponent<rigidbodyController>().isHit = true; 
				col.collider.gameObject.GetComponent<rigidbodyController>().playAttack = false;
				
				GameObject flam = (GameObject)Instantiate(flameObject, col.collider.gameObject.transform.position, transform.rotation);
				flam.transform.parent = col.collider.gameObject.transform;
			}
			
		}
		
	}
}
