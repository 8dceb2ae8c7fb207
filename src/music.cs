/*
 * Sets its audio to half volume and disables it when the stored music preference is off.
 */
using UnityEngine;

public class music : MonoBehaviour {
	void Start () {
		audio.volume = 0.5f;
		if(PlayerPrefs.GetString("music") == "off")
		{
			audio.enabled = false;
		}
		
		
	}
	
	
}
