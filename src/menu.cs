/*
 * Main menu with a settings panel that showSettings toggles. The menu draws the background and
 * logo textures, and Play Game seeds progress keys in PlayerPrefs on first use and loads scene 7.
 * Settings opens the panel and Quit exits. The panel changes AudioListener.volume in tenths and
 * toggles the stored music preference, enabling or disabling the audio on the object named music.
 * Start makes sure the music key exists, so later string comparisons have a value to read.
 */
using UnityEngine;

public class menu : MonoBehaviour {
	
	public AudioClip button;
	
	public Texture2D olafLogo;
	public Texture2D olafGraphic;
	
	public Texture arrowLeft;
	public Texture arrowRight;
	public Texture arrowBack;
	GUISkin kankin;
	GUISkin kankin2;
	
	bool showSettings = false;

	void Start () {
		kankin = Resources.Load("kankingui") as GUISkin;
		// Font sizes grow with screen width: at 800 pixels the button size is 25 and the label
		// size is (800+200)/30 = 33.
		kankin.button.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		kankin.box.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		
		kankin2 = Resources.Load("kankingui2") as GUISkin;
		kankin2.button.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		kankin2.label.fontSize = Mathf.FloorToInt((Screen.width + 200)/30);
		kankin2.box.fontSize = Mathf.FloorToInt((Screen.width + 200)/40);
		
		// Sets music to on when the key is unset, and music.Start reads this value to decide
		// whether to play.
		if(!PlayerPrefs.HasKey("music"))
		{
			PlayerPrefs.SetString("music", "on");
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Update () {
	}
	
	void OnGUI () {
		GUI.skin = kankin2;
		if(showSettings == true)
		{
			GUI.Label(new Rect((Screen.width/20),((Screen.height/20)*3),Screen.height,Screen.width), "Volume");
			
			GUI.skin = kankin;
			if(GUI.Button(new Rect(((Screen.width/20)*9)-10,(Screen.height/20)*2.5f,((Screen.height/20)*2),((Screen.height/20)*2)), arrowLeft))
			{
				audio.PlayOneShot(button); 
				// Volume is compared as a rounded tenth to absorb float drift from repeated 0.1
				// steps. At 1 it snaps to exactly 0, and at 0 nothing changes.
				if(Mathf.RoundToInt(AudioListener.volume * 10) == 1)
				{
					AudioListener.volume = 0;
				}
				else if(Mathf.RoundToInt(AudioListener.volume * 10) > 1)
				{
					AudioListener.volume -= 0.1f;
				}
			}
			
			GUI.skin = kankin2;
			GUI.Label(new Rect(((Screen.width/20)*10),((Screen.height/20)*3),Screen.height,Screen.width), " " + Mathf.RoundToInt(AudioListener.volume * 10));
			
			GUI.skin = kankin;
			if(GUI.Button(new Rect(((Screen.width/20)*11),(Screen.height/20)*2.5f,((Screen.height/20)*2),((Screen.height/20)*2)), arrowRight))
			{
				audio.PlayOneShot(button); 
				// Mirrors the decrease: at 9 the volume snaps to exactly 1, and at 10 the button
				// does nothing.
				if(Mathf.RoundToInt(AudioListener.volume * 10) == 9)
				{
					AudioListener.volume = 1;
				}
				else if(Mathf.RoundToInt(AudioListener.volume * 10) < 9)
				{
					AudioListener.volume += 0.1f;
				}
			}
			
			GUI.skin = kankin2;
			GUI.Label(new Rect((Screen.width/20),((Screen.height/20)*5),Screen.height,Screen.width), "BackGround Music");
			
			GUI.skin = kankin;
			if(GUI.Button(new Rect(((Screen.width/20)*9)-10,(Screen.height/20)*4.5f,((Screen.height/20)*2),((Screen.height/20)*2)), arrowLeft))
			{
				audio.PlayOneShot(button);
				// Both music arrows flip the same on/off string, so either direction toggles it,
				// and the audio of the object named music is switched to match.
				if(PlayerPrefs.GetString("music") == "on")
				{
					PlayerPrefs.SetString("music", "off");
					GameObject.Find("music").audio.enabled = false;
				}
				else
				{
					PlayerPrefs.SetString("music", "on");
					GameObject.Find("music").audio.enabled = true;
				}
			}
			
			GUI.skin = kankin2;
			GUI.Label(new Rect(((Screen.width/20)*10),((Screen.height/20)*5),Screen.height,Screen.width), PlayerPrefs.GetString("music"));
			
			GUI.skin = kankin;
			if(GUI.Button(new Rect(((Screen.width/20)*11),(Screen.height/20)*4.5f,((Screen.height/20)*2),((Screen.height/20)*2)), arrowRight))
			{
				audio.PlayOneShot(button); 
				if(PlayerPrefs.GetString("music") == "on")
				{
					PlayerPrefs.SetString("music", "off");
					GameObject.Find("music").audio.enabled = false;
				}
				else
				{
					PlayerPrefs.SetString("music", "on");
					GameObject.Find("music").audio.enabled = true;
				}
			}
			
			GUI.skin = kankin;
			if(GUI.Button(new Rect(Screen.width - ((Screen.height/20*2)) - 5, 5, ((Screen.height/20*2)), ((Screen.height/20*2))), arrowBack))
			{
				audio.PlayOneShot(button); 
				// The main menu is drawn again on the next GUI pass.
				showSettings = false;
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(-2,0,Screen.width, Screen.height), olafGraphic, ScaleMode.StretchToFill, true, 10.0f);
			GUI.DrawTexture(new Rect(Screen.width / 20, Screen.height / 20, (Screen.width / 20*18), (Screen.height / 20*4)), olafLogo, ScaleMode.StretchToFill, true, 10.0f);
			
			if(GUI.Button(new Rect((Screen.width / 20*6), (Screen.height / 20*6), (Screen.width / 20*8), (Screen.height / 20*4)), "Play Game"))
        	{
				audio.PlayOneShot(button);
				// The playedIntro key exists only after the first Play Game, so this block seeds
				// progress once. It marks the intro unseen, sets six level flags and five coin
				// counts to 0, and sets the current level to 1.
				if(!PlayerPrefs.HasKey("playedIntro"))
				{
					PlayerPrefs.SetInt("playedIntro", 0);
					PlayerPrefs.SetInt("unlockedLevel", 0);
					
					PlayerPrefs.SetInt("level1", 0);
					PlayerPrefs.SetInt("level2", 0);
					PlayerPrefs.SetInt("level3", 0);
					PlayerPrefs.SetInt("level4", 0);
					PlayerPrefs.SetInt("level5", 0);
					PlayerPrefs.SetInt("level6", 0);
					PlayerPrefs.SetInt("level", 1);
					
					
					PlayerPrefs.SetInt("coins1", 0);
					PlayerPrefs.SetInt("coins2", 0);
					PlayerPrefs.SetInt("coins3", 0);
					PlayerPrefs.SetInt("coins4", 0);
					PlayerPrefs.SetInt("coins5", 0);
				}
				// Scene 7 is loaded whether or not seeding happened.
				Application.LoadLevel(7);
			}
			
			if(GUI.Button(new Rect((Screen.width / 20*6), (Screen.height / 20*10.5f), (Screen.width / 20*8), (Screen.height / 20*4)), "Settings"))
        	{
				audio.PlayOneShot(button);
				showSettings = true;
			}
			
			if(GUI.Button(new Rect((Screen.width / 20*6), (Screen.height / 20*15), (Screen.width / 20*8), (Screen.height / 20*4)), "Quit"))
			{
				audio.PlayOneShot(button);
				Application.Quit();
			}
		}
	}
}
