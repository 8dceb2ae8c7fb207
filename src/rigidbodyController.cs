/*
 * Moves the player capsule from phone input: device tilt walks it along the z axis, a touch on the
 * left half jumps and a touch on the right half attacks. FixedUpdate turns tilt into a clamped
 * target velocity, applies gravity and jumps by hand, and reads a grounded flag that
 * OnCollisionStay sets and FixedUpdate clears. Trigger contacts collect coins, report the exit to
 * playerGUI and start drowning, which costs a heart from playerGUI. When hearts run out, blinkOut
 * flashes the model and reloads the scene. The stepSound string, which trigger volumes also set,
 * chooses the footstep clip.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
public class rigidbodyController : MonoBehaviour {

public float speed = 10.0f;
public float gravity = 10.0f;
public float maxVelocityChange = 10.0f;
public bool canJump = true;
public float jumpHeight = 2.0f;
public AudioClip jumpSound;
public AudioClip swooshSound;
public AudioClip hitSound;
public AudioClip coinSound;
public AudioClip woodStep;
public AudioClip stoneStep;
public AudioClip waterStep;
public AudioClip grassStep;
public AudioClip lavaStep;
public bool isHit;
private bool faceFront = true;
public string stepSound = "wood";
GameObject water;
public GameObject splash;
public GameObject fire;
private bool grounded;
private Vector3 lastGround;
private string lastStepSound;
private bool prevGrounded = true;
private bool secondJump;
private bool doSecondJump;
public bool playAttack;
public bool playDrown;
private bool disableInput;
private Animator anim;
private bool androidLeft;
private bool androidRight;

void Start(){
	anim = GetComponent<Animator>();
	water = GameObject.Find("water");
	if (!water){
		// A scene uses either a water or a lava object as its hazard, and both are handled the
		// same way.
		water = GameObject.Find("lava");
	}
}

void Awake () {
	// Rotation is set only through transform in FixedUpdate, and gravity is added there by hand.
	rigidbody.freezeRotation = true;
	rigidbody.useGravity = false;
}



void Update(){
	anim.SetBool("Attacking",playAttack);

	// A right-half touch starts an attack, which endAttack ends; it cannot start while hit,
	// drowning or already attacking.
	if (androidRight && !disableInput && !isHit && !playAttack){
		playAttack = true;
	}
	if (playDrown){
		disableInput = true;
	}
	
	//mobile input
	
		for(int i = 0; i < Input.touchCount; ++i){
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Began){
				// A touch exactly on the centre line sets neither side. With a single touch the
				// other side is cleared, so switching sides doesn't leave both held.
				if(t.position.x < Screen.width / 2 ){
					androidLeft = true;
					if (Input.touchCount == 1){
						androidRight = false;
					}
				}else if (t.position.x > Screen.width / 2){
					androidRight = true;
					if (Input.touchCount == 1){
						androidLeft = false;
					}
				}
				
			}
		}
		if (Input.touchCount == 0){
			androidLeft = false;
			androidRight = false;
		}
}

/// <summary>
/// Clears secondJump 0.1 s after take-off. If the left side is still held or pressed again while
/// airborne, FixedUpdate sets secondJump again, and at 0.5 s that becomes a second jump.
/// </summary>
IEnumerator secondJumpTimer(){
	yield return new WaitForSeconds(0.1f);
	secondJump = false;
	yield return new WaitForSeconds(0.4f);
	if (secondJump == true){
		doSecondJump = true;
	}
}

void endAttack(){
	playAttack = false;
}

void endHit(){
	isHit = false;
}

void checkAttack(){
	RaycastHit hit;
	// The ray starts one unit above the pivot and reaches 4 units ahead in the facing direction.
	var rayStart = new Vector3(transform.position.x,transform.position.y + 1,transform.position.z);
	if (Physics.Raycast(rayStart, transform.TransformDirection (Vector3.forward), out hit, 4)){
		if(isHit == false){
			print(hit.collider.gameObject.name);
			if (hit.collider.gameObject.name == "badViking1" || hit.collider.gameObject.name == "troll" || hit.collider.gameObject.name == "drake"){
				var baVi2 = hit.collider.gameObject.GetComponent<badViking>();
				baVi2.lives -= 1;
				// Knockback and a pain sound follow only while the enemy still has 0 or more
				// lives.
				if (baVi2.lives > -1){
					baVi2.isHit = true;
					 baVi2.playAttack = false;
					baVi2.playAttackUp = false;
					hit.collider.rigidbody.velocity = Vector3.zero;
					hit.collider.rigidbody.AddForce (transform.up * 7, ForceMode.VelocityChange);
					hit.collider.rigidbody.AddForce (transform.forward * 7, ForceMode.VelocityChange);
					var rantwo = Random.Range(0.0f,10.0f);
					// rantwo < 2 out of 0 to 10 picks pain1 about 20% of the time.
					if (rantwo < 2){
						hit.collider.audio.PlayOneShot(baVi2.pain1);
					}else{
						hit.collider.audio.PlayOneShot(baVi2.pain2);
					}
					audio.PlayOneShot(hitSound);
				}
			}
			if (hit.collider.gameObject.name == "dragon" || hit.collider.gameObject.name == "head_001"){
				// A hit on a child part such as the head reaches the dragon component on the root
				// object.
				var dragS = hit.collider.transform.root.gameObject.GetComponent<dragon>();
				dragS.lives -= 1;
				audio.PlayOneShot(hitSound);
			}
				if (hit.collider.gameObject.name == "barrel"){
					var bS = hit.collider.gameObject.GetComponent<barrelScript>();
					bS.destroyMe();
				}
		}
	}
}

IEnumerator drownTimer(){
	// The respawn point and step sound are the ones OnCollisionStay recorded at the last safe
	// footing.
	yield return new WaitForSeconds(2f);
	stepSound = lastStepSound;
	gameObject.GetComponent<playerGUI>().hearts -= 1;
	// With no hearts left the player stays frozen, and FixedUpdate then starts blinkOut.
	if (gameObject.GetComponent<playerGUI>().hearts > 0){
		
		transform.position = lastGround;
		playDrown = false;
		disableInput = false;
		
	}
}


void footStep(){
	if (stepSound == "wood"){
		audio.PlayOneShot(woodStep);
	}else if (stepSound == "water"){
		audio.PlayOneShot(waterStep);
		var splashcopy = Instantiate(splash, new Vector3(transform.position.x, transform.position.y  +1.2f, transform.position.z), transform.rotation);
		Destroy(splashcopy,2f);
	}else if (stepSound == "stone"){
		audio.PlayOneShot(stoneStep);
	}else if (stepSound == "grass"){
		audio.PlayOneShot(grassStep);
	}else if (stepSound == "lava"){
		audio.PlayOneShot(lavaStep);
		audio.PlayOneShot(waterStep);
		Instantiate(fire, new Vector3(transform.position.x, transform.position.y  +5, transform.position.z), transform.rotation);
	}
}

void swoosh(){
	audio.PlayOneShot(swooshSound);
}

void FixedUpdate () {  
    float fwd = 0;
    if (!isHit){
        // Tilt is scaled by 4, clamped to [-1, 1] and zeroed below 0.1. A reading of 0.02 gives
        // 0.08 and becomes 0; a reading of 0.3 gives 1.2 and becomes 1. While hit, fwd stays 0.
        fwd = Input.acceleration.x * 4f;
        if (fwd > 1){
            fwd = 1;
        }
        if (fwd < -1){
            fwd = -1;
        }
    
        if (fwd > 0 && fwd < 0.1)
        {
            fwd = 0;
        }
        if (fwd < 0 && fwd > -0.1)
        {
            fwd = 0;
        }
		
    }
		anim.SetFloat("Speed", fwd);

		anim.SetBool("Grounded", grounded);
		anim.SetBool("Jump",doSecondJump);
		
		anim.SetBool("Drown",playDrown);
		anim.SetBool("Hit",isHit);
		Vector3 targetVelocity;
		if (disableInput){
			targetVelocity = Vector3.zero;
		}else{
		    // Turns smoothly toward 0° for positive tilt and -180° for negative tilt.
		    if (fwd > 0){
		    	var rotation = Quaternion.AngleAxis(0,Vector3.up);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 10 * Time.deltaTime);
		    }else if (fwd < 0){
		    	var rotation2 = Quaternion.AngleAxis(-180,Vector3.up);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation2, 10 * Time.deltaTime);
		    }
		    // Local z is always |fwd|, so the player walks the way it faces. Outside ±0.2 the x
		    // term pulls back toward x = 0: with fwd = 1 at x = 0.5 local x is -0.7, and after the
		    // turn to -180° the flipped sign gives the same world direction.
		    if (fwd > 0){
		    	if (transform.position.x > 0.2){
		   	 		targetVelocity = new Vector3(-0.7f * Mathf.Abs(fwd), 0, fwd);
		   	 	}else if (transform.position.x < -0.2){
		   	 		targetVelocity = new Vector3(0.7f * Mathf.Abs(fwd), 0, fwd);
		   	 	}else{
		   	 		targetVelocity = new Vector3(0, 0, fwd);
		   	 	}
		   	 }else{
		   	 	if (transform.position.x > 0.2){
		   	 		targetVelocity = new Vector3(0.7f * Mathf.Abs(fwd), 0, -fwd);
		   	 	}else if (transform.position.x < -0.2){
		   	 		targetVelocity = new Vector3(-0.7f * Mathf.Abs(fwd), 0, -fwd);
		   	 	}else{
		   	 		targetVelocity = new Vector3(0, 0, -fwd);
		   	 	}
		   	 }
		 }
		    targetVelocity = transform.TransformDirection(targetVelocity);
		    targetVelocity *= speed;
		
		
		    // Apply a force that attempts to reach our target velocity
		    Vector3 velocity = rigidbody.velocity;
		    // Each horizontal axis change is capped at ±maxVelocityChange, and y is left to
		    // gravity and jumps.
		    Vector3 velocityChange = (targetVelocity - velocity);
		    if (isHit == false){
				velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
				velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
				velocityChange.y = 0;
			
				// When touching something with no ground within one unit below, such as a wall,
				// the change is applied as a gentler continuous force instead of an instant
				// velocity change.
				if (grounded && !Physics.Raycast(transform.position, transform.TransformDirection (Vector3.down),1)){
					rigidbody.AddForce(velocityChange);	
				}else{
					rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);	
				}
			}
		
		    // Jump
		    if(disableInput == false && isHit == false){
		
				// The first jump needs ground within one unit below; a press while airborne only
				// marks secondJump for secondJumpTimer.
				if (((grounded == true) || (secondJump == false))){
					if (canJump && androidLeft){
						if (grounded == false){
							secondJump = true;
						}else if (grounded == true && secondJump == false && Physics.Raycast(transform.position, transform.TransformDirection (Vector3.down),1)){
							secondJump = true;
							rigidbody.velocity = new Vector3(velocity.x, CalculateJumpVerticalSpeed(), velocity.z);
							audio.PlayOneShot(jumpSound);
							StartCoroutine(
							secondJumpTimer()
							);
						}
					}
				}
				if (doSecondJump == true){
					// Keeps horizontal velocity and replaces vertical speed, so the second jump's
					// height doesn't depend on falling speed.
					rigidbody.velocity = new Vector3(velocity.x, CalculateJumpVerticalSpeed(), velocity.z);
					doSecondJump = false;
					audio.PlayOneShot(jumpSound);
				}
			}
		
		    // We apply gravity manually for more tuning control
		    if(playDrown == false){
		    	// Multiplying by mass gives the same acceleration for any mass; while drowning, a
		    	// slight upward force replaces it.
		    	rigidbody.AddForce(new Vector3 (0, -gravity * rigidbody.mass, 0));
		    }else{
		    	rigidbody.AddForce(new Vector3 (0, 0.01f * rigidbody.mass, 0));
		    }
		    
		    // prevGrounded catches the first step of contact after being airborne, so each landing
		    // plays one footstep.
		    if (grounded == false){
				prevGrounded = false;
			}else if (prevGrounded == false){
				footStep();
				prevGrounded = true;
	
			}

			// hearts is set to -5, outside this window, so blinkOut starts only once.
			if (gameObject.GetComponent<playerGUI>().hearts <= 0 && gameObject.GetComponent<playerGUI>().hearts > -4){
		    gameObject.GetComponent<playerGUI>().hearts = -5;
		    StartCoroutine(
		    blinkOut()
		    );
		    }
		    // Cleared every step, so grounded reflects only contacts reported since the last
		    // FixedUpdate.
		    grounded = false;
}

IEnumerator blinkOut(){
		disableInput = true;
		yield return new WaitForSeconds(2f);
		float waitTime = 0.01f;
		do{
			// Child 0 is skipped and stays visible while the others flash.
			for (var i=1; i < transform.childCount; i+=1) {
		       transform.GetChild(i).gameObject.renderer.enabled = false;
		    }
		    yield return new WaitForSeconds(waitTime);
		     for (var i=1; i < transform.childCount; i+=1) {
		       transform.GetChild(i).gameObject.renderer.enabled = true;
		    }
		    yield return new WaitForSeconds(waitTime);
		    // waitTime goes 0.01, 0.008, 0.006, 0.004, 0.002 and then drops below 0.001, giving
		    // five flashes that get faster.
		    waitTime -= 0.002f;
		}while(waitTime > 0.001f);
		for (var i=1; i < transform.childCount; i+=1) {
		       transform.GetChild(i).gameObject.renderer.enabled = false;
		    }
		// Reloading restarts the scene with playerGUI's starting hearts.
		Application.LoadLevel(Application.loadedLevel);
}

void OnCollisionStay () {
	grounded = true;
	if (playDrown == false && Physics.Raycast(transform.position, transform.TransformDirection (Vector3.down),1)){
		if (water){
			// Only positions more than one unit above the hazard, with ground below, are saved as
			// respawn points.
			if (transform.position.y > water.transform.position.y + 1){
				lastGround = transform.position;
				lastStepSound = stepSound;
			}
		}
	}
	// Any contact re-arms the jump.
	secondJump = false;
}

void OnTriggerEnter (Collider col) {
	// Matching is by exact object name.
	if (col.gameObject.name == "coin"){
		gameObject.GetComponent<playerGUI>().coins += 1;
		audio.PlayOneShot(coinSound);
		Destroy(col.gameObject);
	}
	if (col.gameObject.name == "end"){
		gameObject.GetComponent<playerGUI>().madeToEnd();
	}
	if (col.gameObject == water){
		playDrown = true;
		StartCoroutine(
		drownTimer()
		);
	}
}

/// <summary>
/// jumpHeight 2 and gravity 10 give sqrt(40) ≈ 6.32 units per second.
/// </summary>
float CalculateJumpVerticalSpeed () {
	// From the jump height and gravity we deduce the upwards speed  
	// for the character to reach at the apex.
	return Mathf.Sqrt(2 * jumpHeight * gravity);
}
}
