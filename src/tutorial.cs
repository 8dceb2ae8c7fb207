/*
 * Shows four instruction dialogs in the tutorial scene, and each one pauses time until its OK
 * button is pressed. The first appears one second after start. The others appear as the player's z
 * position passes -60, -15 and -3. Each triggerN flag records that a dialog was acknowledged, so
 * Update stops reopening it.
 */
using UnityEngine;
using System.Collections;

public class tutorial : MonoBehaviour {

private bool trigger1;
private bool trigger2;
private bool trigger3;
private bool trigger4;
private bool show1;
private bool show2;
private bool show3;
private bool show4;
GUISkin kankin2;
public AudioClip button;
private GameObject player;

void Start(){
	kankin2 = Resources.Load("kankingui2") as GUISkin;
	kankin2.button.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
	// Integer division: a screen 1080 pixels wide gives 1280/40 = 32.
	kankin2.box.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
	player = GameObject.Find("viking_base");
	StartCoroutine(
	timer1()
	);
}

void Update(){
	// The thresholds are nested, so a later dialog can appear only after the earlier positions are
	// passed. Until OK is pressed, Update keeps setting the show flag and timeScale every frame.
	if (player.transform.position.z > -60){
		if(trigger2 == false){
			show2 = true;
			Time.timeScale = 0;
		}
		if (player.transform.position.z > -15){
			if(trigger3 == false){
				show3 = true;
				Time.timeScale = 0;
			}
			if (player.transform.position.z > -3){
				if(trigger4 == false){
					show4 = true;
					Time.timeScale = 0;
					
				}
			}
		}
	}
}

IEnumerator timer1(){
	trigger1 = true;
	// Counts scaled time, so the dialog appears after one second of play.
	yield return new WaitForSeconds(1f);
	show1 = true;
	Time.timeScale = 0;
}

void OnGUI() {
	GUI.skin = kankin2;
	if (show1 == true){
		GUI.Box(new Rect(Screen.width/20*6,Screen.height/20*5,Screen.width/20*8,Screen.height/20*6),"Tilt your screen left and right to move ");
		if(GUI.Button(new Rect(Screen.width/20*6,Screen.height/20*12,Screen.width/20*8,Screen.height/20*4), "OK")){
			audio.PlayOneShot(button);
			show1 = false;
			trigger1 = true;
			// Restoring timeScale lets gameplay and timed coroutines continue.
			Time.timeScale = 1;
		}
	}
	if (show2 == true){
		GUI.Box(new Rect(Screen.width/20*6,Screen.height/20*5,Screen.width/20*8,Screen.height/20*6),"Tap the left side of your screen to jump, hold it to double jump");
		if(GUI.Button(new Rect(Screen.width/20*6,Screen.height/20*12,Screen.width/20*8,Screen.height/20*4), "OK")){
			audio.PlayOneShot(button);
			show2 = false;
			trigger2 = true;
			Time.timeScale = 1;
		}
	}
	if (show3 == true){
		GUI.Box(new Rect(Screen.width/20*6,Screen.height/20*5,Screen.width/20*8,Screen.height/20*6),"You need to collect at least 5 coins in order to enter the next level");
		if(GUI.Button(new Rect(Screen.width/20*6,Screen.height/20*12,Screen.width/20*8,Screen.height/20*4), "OK")){
			audio.PlayOneShot(button);
			show3 = false;
			trigger3 = true;
			Time.timeScale = 1;
		}
	}
	if (show4 == true){
		GUI.Box(new Rect(Screen.width/20*6,Screen.height/20*5,Screen.width/20*8,Screen.height/20*6),"Tap the right side of your screen to attack enemies and break barrels");
		if(GUI.Button(new Rect(Screen.width/20*6,Screen.height/20*12,Screen.width/20*8,Screen.height/20*4), "OK")){
			audio.PlayOneShot(button);
			show4 = false;
			trigger4 = true;
			Time.timeScale = 1;
		}
	}
}
}
