/*
 * Plays a launch sound when spawned. On a collision whose relative speed exceeds 2, it damages and
 * knocks back an object named viking_base and attaches a flame object to it. It then spawns an
 * explosion, hides itself and is destroyed 0.1 seconds later.
 */
using UnityEngine;



public class fireball : MonoBehaviour {
	public GameObject explosion;
	public GameObject flame;
	/// <summary>
	/// Stops repeated collisions during the 0.1 second destroy delay from spawning more than one
	/// explosion.
	/// </summary>
	bool hit = false;
	public AudioClip fireballSound;
	
	void Awake (){
		audio.PlayOneShot(fireballSound);
	}
	
	void OnCollisionEnter (Collision collision) {
		if(collision.relativeVelocity.magnitude > 2)
		{
		
			if(collision.gameObject.name == "viking_base")
			{ 
				
				playerGUI playerCode = collision.collider.gameObject.GetComponent<playerGUI>();
				
				playerCode.hearts--;
				// The check runs after the decrement, so a hit that takes hearts from 0 to -1
				// skips the knockback and the flame.
				if(playerCode.hearts > -1)
				{
					
					collision.collider.gameObject.GetComponent<rigidbodyController>().isHit = true; 
					collision.collider.gameObject.GetComponent<rigidbodyController>().playAttack = false;
					
					GameObject flam = (GameObject)Instantiate(flame, collision.collider.gameObject.transform.position, transform.rotation);
					flam.transform.parent = collision.collider.gameObject.transform;
					
					collision.collider.rigidbody.velocity = Vector3.zero;
					
					collision.collider.rigidbody.AddForce(transform.up * 7f, ForceMode.VelocityChange);
					collision.collider.rigidbody.AddForce(transform.forward * 7f, ForceMode.VelocityChange);
				}
			}
			if(hit == false)
			{
				hit = true;
				Instantiate(explosion, transform.position, transform.rotation);
				renderer.enabled = false;
				Destroy(gameObject, 0.1f);
			}
		}
	}
}
