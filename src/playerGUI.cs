/*
 * Tracks the player's coins and hearts for the current scene and draws the HUD, the pause menu and
 * the end-of-level dialogs with immediate-mode GUI. A trigger handler calls madeToEnd when the
 * player reaches the exit. It either saves progress and loads scene 7, or shows a coin-quota
 * warning that pauses time. On the boss scene, Update watches the dragon's lives and starts
 * victory once, which ends with a dialog that returns to scene 0. Time.timeScale is shared state:
 * the pause menu and the dialogs set it to 0, and their buttons set it back to 1.
 */
using UnityEngine;
using System.Collections;

public class playerGUI : MonoBehaviour {

public int hearts = 3;
public int coins;
/// <summary>
/// Coin quota per scene, indexed by Application.loadedLevel; scenes 0 and 6 need no coins.
/// </summary>
private int[] levelCoins = new int[]{0, 5, 10, 15, 20, 25, 0};
GUISkin kankin;
GUISkin kankin2;
GUISkin elegantlux;
public AudioClip button;
private bool canShowEndText = true;
private bool showVictoryText;
private bool showEndText;
private dragon dragonS;
public AudioClip victorySound;
public Texture arrowBack;
private bool showPause;
private bool showWon;


void Start(){
	Screen.sleepTimeout = SleepTimeout.NeverSleep;
	//script ish
	elegantlux = Resources.Load("elegantlux") as GUISkin;
	// Integer division: a screen 1080 pixels wide gives 1280/40 = 32.
	elegantlux.box.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
	kankin2 = Resources.Load("kankingui2") as GUISkin;
	kankin2.button.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
	kankin = Resources.Load("kankingui") as GUISkin;
	kankin.label.fontSize = Mathf.FloorToInt(Screen.width/20);
	if(GameObject.Find("dragon")){
		dragonS = GameObject.Find("dragon").GetComponent<dragon>();
	}
	// Resets time in case the previous scene was left while paused.
	Time.timeScale = 1;
	//saving ish
	PlayerPrefs.SetInt("level",Application.loadedLevel);
}

void Update(){
	if (Application.loadedLevelName == "boss"){
		// victory sets lives to -5, outside this window, so the coroutine starts only once per
		// defeat.
		if (dragonS.lives < 1 && dragonS.lives > -4){
			StartCoroutine(
				victory()
			);
		}
	}
}

IEnumerator victory(){
	dragonS.lives = -5;
	yield return new WaitForSeconds(0.5f);
	audio.PlayOneShot(victorySound);
	yield return new WaitForSeconds(0.5f);
	Destroy(GameObject.Find("music"));
	showVictoryText = true;
	GameObject gameLight = GameObject.Find("Directional light");
	// 399 steps of 0.01 raise the intensity by about 3.99 over roughly 8 seconds.
	for(int i = 1; i < 400; i += 1){
		gameLight.light.intensity += 0.01f;
		yield return new WaitForSeconds(0.02f);
	}
	yield return new WaitForSeconds(0.8f);
	PlayerPrefs.SetInt("level6",1);
	showWon = true;
}

IEnumerator showTextTimer(){
	showEndText = true;
	canShowEndText = false;
	// WaitForSeconds counts scaled time, so the 3-second cooldown only runs after OK restores
	// timeScale; until it ends no second warning can open.
	Time.timeScale = 0;
	yield return new WaitForSeconds(3);
	canShowEndText = true;
}

public void madeToEnd(){
	// The exit stays locked until this scene's coin quota is met. Scene 7, the map, is loaded on
	// success, as from the pause menu.
	if (coins >= levelCoins[Application.loadedLevel]){
		PlayerPrefs.SetInt("unlockedLevel",1);
		PlayerPrefs.SetInt("level" + Application.loadedLevel, 1);
		PlayerPrefs.SetInt("coins" + Application.loadedLevel, coins);
		Application.LoadLevel(7);
	}else if (showEndText == false && canShowEndText == true){
		StartCoroutine(
		showTextTimer()
		);
		
	}
}

void OnGUI() {
	if (Application.loadedLevel >= 0){
		GUI.skin = kankin;
		if (Application.loadedLevelName == "boss"){
			GUI.skin = kankin;
			if (dragonS.lives > 0){
				Texture2D red = Resources.Load("red") as Texture2D;
			 	// The bar is a tenth of the screen wide per remaining life; for example, 3 lives
			 	// fill 30%.
			 	GUI.DrawTexture(new Rect(Screen.width/10,Screen.height/1.2f,Screen.width/10*dragonS.lives,Screen.height/30), red, ScaleMode.StretchToFill, true, 10f);
				GUI.Label(new Rect(Screen.width/10,Screen.height/1.3f,Screen.width/3,Screen.height/8),"Dragon");
			}
		}
		if (showPause){
			GUI.skin = kankin2;
			if(GUI.Button(new Rect(Screen.width/20,Screen.height/20*15,Screen.width/20*8, Screen.height/20*4), "Quit Level")){
				audio.PlayOneShot(button);
				Application.LoadLevel(7);
			}
			if(GUI.Button(new Rect(Screen.width/20*11,Screen.height/20*15,Screen.width/20*8, Screen.height/20*4), "Resume Game")){
				audio.PlayOneShot(button);
				Time.timeScale = 1;
				showPause = false;
			}
		}else{
			 if(GUI.Button(new Rect(Screen.width-Screen.height/20*2-5,5, Screen.height/20*2,Screen.height/20*2), arrowBack)){
				audio.PlayOneShot(button);
				Time.timeScale = 0;
				showPause = true;
			}	
		}
		GUI.skin = kankin;
		Texture2D coin = Resources.Load("coin") as Texture2D;
	 	GUI.DrawTexture(new Rect(5,5,Screen.width/20, Screen.width/20), coin, ScaleMode.StretchToFill, true, 10f);
		// Shows progress as "collected/quota", for example "3/10".
		GUI.Label(new Rect(Screen.width/20 + 5,5,Screen.width/5,Screen.width/10),coins + "/" + levelCoins[Application.loadedLevel]);
		Texture2D heart = Resources.Load("heart") as Texture2D;
	 	GUI.DrawTexture(new Rect(Screen.width/20*5, 5, Screen.width/20,Screen.width/20), heart, ScaleMode.StretchToFill, true, 10f);
		// hearts can fall below zero, down to the -5 set on death, so any value under 1 is shown
		// as 0.
		if (hearts > 0){
			GUI.Label(new Rect(Screen.width/20*6 + 5,5,Screen.width/10,Screen.width/10),"" + hearts);
		}else{
			GUI.Label(new Rect(Screen.width/20*6 + 5,5,Screen.width/10,Screen.width/10),"0");
		}
	}
	if (showEndText == true){
		GUI.skin = kankin2;
		GUI.Box(new Rect(Screen.width/20*6,Screen.height/20*5,Screen.width/20*8,Screen.height/20*6),"You must have at least " + levelCoins[Application.loadedLevel] + " coins to enter the next level");
		if(GUI.Button(new Rect(Screen.width/20*6,Screen.height/20*12,Screen.width/20*8,Screen.height/20*4), "OK")){
			audio.PlayOneShot(button);
			showEndText = false;
			Time.timeScale = 1;
		}
	}
	if (hearts < 1){
		GUI.skin = elegantlux;
		GUI.Box(new Rect(0,Screen.height/2,Screen.width,Screen.height/4),"YOU DIED");
	}
	if (showVictoryText == true){
		GUI.skin = elegantlux;
		GUI.Box(new Rect(0,Screen.height/2,Screen.width,Screen.height/4),"YOU WON");
	}
	if (showWon){
		GUI.skin = kankin2;
		// Freezes gameplay behind the final dialog. The map's Start sets timeScale back to 1.
		Time.timeScale = 0;
		GUI.Box(new Rect(Screen.width/20*6,Screen.height/20*5,Screen.width/20*8,Screen.height/20*6),"You are victorious! You have completed the game");
		if(GUI.Button(new Rect(Screen.width/20*6,Screen.height/20*12,Screen.width/20*8,Screen.height/20*4), "OK")){
			audio.PlayOneShot(button);
			Application.LoadLevel(0);
		}
	}
}
}
