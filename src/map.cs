/*
 * Drives a level-select screen where the camera eases toward one of six marker objects, and
 * on-screen arrows step the 1-based target between 1 and 6. Start reads the saved level to choose
 * the first marker. It either snaps the camera to that marker or, if the intro has not been seen,
 * runs a timed three-part intro text that fades while the camera spins. Update reads progress and
 * coin counts keyed by the marker's name, which OnGUI uses to lock the right arrow and show
 * completion. Play Level loads the scene whose build index equals target.
 */
using UnityEngine;
using System.Collections;

public class map : MonoBehaviour {
	public AudioClip button;
	public AudioClip unlockLevel;
	
	public GameObject marker1, marker2, marker3, marker4, marker5, marker6;
	int speed = 40;
	
	/// <summary>
	/// Filled in Start with the six markers in order, so marker number target sits at index
	/// target-1.
	/// </summary>
	GameObject[] markersMain = new GameObject[0];
	
	public Texture arrowLeft;
	public Texture arrowRight;
	public Texture arrowBack;
	public Texture lockTexture;
	
	GUISkin kankin;
	GUISkin kankin2;
	GUISkin kankin3;
	GUISkin elegantlux;
	
	int level, coins, target = 1;
	GameObject targetObj;
	
	bool showButtons;
	
	bool cutscene;
	bool cutscenePart1, cutscenePart2, cutscenePart3;
	
	void Start () {
		elegantlux = Resources.Load("elegantlux") as GUISkin;
		// Font sizes scale with screen width: on an 800-pixel-wide screen the label size is 40 and
		// the kankin sizes are (800+200)/40 = 25.
		elegantlux.label.fontSize = Mathf.FloorToInt(Screen.width/20);
		
		kankin = Resources.Load("kankingui") as GUISkin;
		kankin.button.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		kankin.box.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		
		kankin2 = Resources.Load("kankingui2") as GUISkin;
		kankin2.button.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		kankin2.box.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		
		kankin3 = Resources.Load("kankingui3") as GUISkin;
		kankin3.label.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		kankin3.box.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		
		GameObject[] markerstmp = {marker1, marker2, marker3, marker4, marker5, marker6};
		target = PlayerPrefs.GetInt("level");
		targetObj = markerstmp[target-1];
		// A stored playedIntro of 0 means the intro is unseen, so the camera is left where it is
		// and the cutscene runs instead.
		if(PlayerPrefs.GetInt("playedIntro") != 0)
		{
			transform.position = targetObj.transform.position;
			transform.rotation = targetObj.transform.rotation;
		}
		else
		{
			cutscene = true;
			StartCoroutine(cutScene1());
		}
		markersMain = markerstmp;
		
		Time.timeScale = 1;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if(PlayerPrefs.GetInt("unlockedLevel") != 0)
		{
			StartCoroutine(unlockedLevel());
		}
		
	}
	
	/// <summary>
	/// After a short pause and a sound, clears the unlock flag and advances the saved level by one.
	/// Indexing markersMain with the old level picks the next marker: with level 2 the camera moves
	/// to marker3 and target becomes 3.
	/// </summary>
	IEnumerator unlockedLevel ()
	{
		yield return new WaitForSeconds(0.3f);
		audio.PlayOneShot(unlockLevel);
		yield return new WaitForSeconds(0.3f);
		PlayerPrefs.SetInt("unlockedLevel", 0);
		targetObj = markersMain[(PlayerPrefs.GetInt("level"))];
		PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
		target = PlayerPrefs.GetInt("level");
	}
	
	/// <summary>
	/// Shows each of the three text parts for about 8 seconds (fade in, 7 s hold, fade out, 1 s
	/// gap). It then waits 2 s, ends the cutscene, restores full label alpha and records the intro
	/// as played.
	/// </summary>
	IEnumerator cutScene1 ()
	{
		yield return new WaitForSeconds(1f);
		cutscenePart1 = true;
		StartCoroutine(fadeIn());
		yield return new WaitForSeconds(7f);
		StartCoroutine(fadeOut());
		yield return new WaitForSeconds(1f);
		cutscenePart1 = false;
		cutscenePart2 = true;
		StartCoroutine(fadeIn());
		yield return new WaitForSeconds(7f);
		StartCoroutine(fadeOut());
		yield return new WaitForSeconds(1f);
		cutscenePart3 = true;
		cutscenePart2 = false;
		StartCoroutine(fadeIn());
		yield return new WaitForSeconds(7f);
		StartCoroutine(fadeOut());
		yield return new WaitForSeconds(1f);
		cutscenePart3 = false;
		yield return new WaitForSeconds(2f);
		cutscene = false;
		Color thisColor = elegantlux.label.normal.textColor;
		thisColor.a = 1;
		elegantlux.label.normal.textColor = thisColor;
		PlayerPrefs.SetInt("playedIntro", 1);
		
	}
	
	IEnumerator fadeIn ()
	{
		Color thisColor = elegantlux.label.normal.textColor;
		// Raises alpha from 0 to 0.95 in 0.05 steps over about a second; full alpha is restored
		// only by cutScene1 at the end.
		for(int i = 0; i < 20; i++)
		{
			thisColor.a = 0.05f * i;
			elegantlux.label.normal.textColor = thisColor;
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	IEnumerator fadeOut ()
	{
		Color thisColor = elegantlux.label.normal.textColor;
		// Lowers alpha from 1.0 to 0.1, because the loop stops before i reaches 1.
		for(int i = 20; i > 1; i--)
		{
			thisColor.a = 0.05f * i;
			elegantlux.label.normal.textColor = thisColor;
			yield return new WaitForSeconds(0.05f);
		}
	}
	
    void LateUpdate () {
		if(cutscene == false)
		{
			
			// Lerping from the target toward the current pose with a small factor keeps only a
			// little of the current pose each frame, so the camera eases quickly onto the target.
			transform.position = Vector3.Lerp(targetObj.transform.position, transform.position, Time.deltaTime * 7f);
			transform.rotation = Quaternion.Lerp(targetObj.transform.rotation, transform.rotation, Time.deltaTime * 7f);
		}
		else
		{
			// Slowly spins the camera during the cutscene, scaled by frame time.
			transform.Rotate(new Vector3(transform.rotation.x, transform.rotation.y + 1, transform.rotation.z-0.5f) * Time.deltaTime * 3);
		}
	}

	void Update () {
		// Both keys append the selected marker's object name to a fixed prefix, and they are read
		// every frame so the GUI follows arrow presses.
		level = PlayerPrefs.GetInt("level" + targetObj.name);
		coins = PlayerPrefs.GetInt("coins" + targetObj.name);
		
	}
	
	void OnGUI () {
		
		
		GUI.skin = kankin;
		if(cutscene == false)
		{
			
		if(target > 1)
		{
		 if(GUI.Button(new Rect(5, ((Screen.height/20*9)), ((Screen.height/20*2)), ((Screen.height/20*2))), arrowLeft))
		 {
			audio.PlayOneShot(button); 
			target--;
			targetObj = markersMain[target-1];
		 }
		}
		
		// A level value of 0 means the selected level is not completed, so the right arrow is
		// drawn as a lock button that does nothing.
		if(level == 0)
		 {
		  if(target < 6)
		  {
		   if(GUI.Button(new Rect(Screen.width - ((Screen.height/20*2)) - 5, ((Screen.height/20*9)), ((Screen.height/20*2)), ((Screen.height/20*2))), lockTexture))
		   {
		   } 
		  }
		  GUI.skin = kankin3;
		  GUI.Label(new Rect(((Screen.width/20)*5),((Screen.height/20)*12),((Screen.width/20)*10),((Screen.height/20)*4)), "Not Completed");
		 }
		 else
		 {
		  if(target < 6)
		  {
		   if(GUI.Button(new Rect(Screen.width - ((Screen.height/20*2)) - 5, ((Screen.height/20*9)), ((Screen.height/20*2)), ((Screen.height/20*2))), arrowRight))
		   {
			audio.PlayOneShot(button); 
			target++;
			targetObj = markersMain[target-1];
		   }
		   GUI.skin = kankin3;
		   // Shows collected coins out of target*5, for example 3/10 on level 2.
		   GUI.Box(new Rect(((Screen.width/20)*5),((Screen.height/20)*12),((Screen.width/20)*10),((Screen.height/20)*4)), "Completed  " + coins + "/" + (target*5) + " coins");
		  }
		  else
		  {
		   GUI.skin = kankin3;
		   GUI.Box(new Rect(((Screen.width/20)*5),((Screen.height/20)*12),((Screen.width/20)*10),((Screen.height/20)*4)), "Completed");
		  }
		 }
		 
		GUI.skin = kankin;
		if(GUI.Button(new Rect(Screen.width - ((Screen.height/20*2)) - 5, 5, ((Screen.height/20*2)), ((Screen.height/20*2))), arrowBack))
		 {
			audio.PlayOneShot(button); 
			Application.LoadLevel(0);
		 }
		 
		 GUI.skin = kankin2;
     	 if(GUI.Button(new Rect(((Screen.width/20)*6), ((Screen.height/20)*15), ((Screen.width/20)*8), ((Screen.height/20)*4)), "Play Level"))
    	 {
			audio.PlayOneShot(button); 
			Application.LoadLevel(target);
		 }
		}
		else
		{
			GUI.skin = kankin2;
     	 // Skipping ends the cutscene at once, but the coroutine keeps running and still writes
     	 // playedIntro later.
     	 if(GUI.Button(new Rect(((Screen.width/20)*6), ((Screen.height/20)*15), ((Screen.width/20)*8), ((Screen.height/20)*4)), "Skip"))
    	 {
			audio.PlayOneShot(button); 
			cutscene = false;
			PlayerPrefs.SetInt("playedIntro", 1);
		 }
			GUI.skin = elegantlux;
			if(cutscenePart1)
			{
				GUI.Label(new Rect(((Screen.width/20)*2),((Screen.height/20)*5),((Screen.width/20)*16),((Screen.height/20)*8)), "Far in the eastern mountains, nestled deep in the northland, a great evil lies");
			}
			if(cutscenePart2)
			{
			GUI.Label(new Rect(((Screen.width/20)*2),((Screen.height/20)*5),((Screen.width/20)*16),((Screen.height/20)*8)), "Rumers are told of trolls and dragons surrounding some great terror");
			}
			if(cutscenePart3)
			{
				GUI.Label(new Rect(((Screen.width/20)*2),((Screen.height/20)*5),((Screen.width/20)*16),((Screen.height/20)*8)), "Prove yourself Olaf, young viking that you are, by slaying this terror in the east");
			}
		}

	}
}
