// A plain stand-in for the Unity engine: time, screen, input, saved settings, sound, lights,
// animation and the application's scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public static class Time {
	public static float timeScale = 1;
	// Scaled seconds since the start.
	internal static double now;
	public static float deltaTime { get { return Engine.frame * timeScale; } }
}

public static class Screen {
	public static int width = 800, height = 480;
	public static int sleepTimeout;
}

public sealed class SleepTimeout {
	public const int NeverSleep = -1;
}

public static class Application {
	public static int loadedLevel { get; internal set; }
	public static string loadedLevelName { get; internal set; }

	// Takes effect at the end of the frame.
	public static void LoadLevel(int index){
		Engine.pendingLevel = index;
	}

	public static void Quit(){
		Engine.quit = true;
	}
}

// Kept in a plain text file, a key and its value a line, so progress survives a restart.
public static class PlayerPrefs {
	static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
	static Dictionary<string, string> prefs;

	public static string path {
		get { return file; }
		set { file = value; prefs = null; }
	}

	static Dictionary<string, string> all {
		get {
			if (prefs == null){
				prefs = new Dictionary<string, string>();
				foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0]){
					string[] pair = line.Split('\t');
					prefs[pair[0]] = pair[1];
				}
			}
			return prefs;
		}
	}

	public static bool HasKey(string key){
		return all.ContainsKey(key);
	}

	public static int GetInt(string key){
		int value;
		int.TryParse(GetString(key), out value);
		return value;
	}

	public static string GetString(string key){
		string value;
		return all.TryGetValue(key, out value) ? value : "";
	}

	public static void SetInt(string key, int value){
		SetString(key, value.ToString());
	}

	public static void SetString(string key, string value){
		all[key] = value;
		File.WriteAllLines(file, all.Select(p => p.Key + "\t" + p.Value));
	}
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public TouchPhase phase;
	// In screen pixels from the bottom-left.
	public Vector2 position;
}

public static class Input {
	// The phone's tilt.
	public static Vector3 acceleration;
	internal static Touch[] touches = new Touch[0];
	public static int touchCount { get { return touches.Length; } }

	public static Touch GetTouch(int index){
		return touches[index];
	}
}

public class AudioClip : Object {
}

public static class AudioListener {
	public static float volume = 1;
}

public class AudioSource : Behaviour {
	public float volume = 1;

	public void PlayOneShot(AudioClip clip){
		if (enabled){
			Console.WriteLine("sound " + clip.name);
		}
	}
}

public class Light : Behaviour {
	public float intensity = 1;
}

public class Renderer : Behaviour {
}

public class WaitForSeconds {
	internal float seconds;

	public WaitForSeconds(float seconds){
		this.seconds = seconds;
	}
}

// Stands in for the animation clips: while a parameter is true or non-zero, its clip time runs
// with scaled time and sends each event's message as its time passes, looping after the last.
public class Animator : Behaviour {
	public List<Tuple<string, float, string>> events = new List<Tuple<string, float, string>>();
	Dictionary<string, float> values = new Dictionary<string, float>(), clock = new Dictionary<string, float>();

	public void SetBool(string name, bool value){
		values[name] = value ? 1 : 0;
	}

	public void SetFloat(string name, float value){
		values[name] = value;
	}

	internal void Tick(){
		foreach (string parameter in events.Select(e => e.Item1).Distinct().ToList()){
			float value, before;
			values.TryGetValue(parameter, out value);
			clock.TryGetValue(parameter, out before);
			float after = value == 0 ? 0 : before + Time.deltaTime, end = events.Where(e => e.Item1 == parameter).Max(e => e.Item2);
			clock[parameter] = after >= end ? after - end : after;
			foreach (Tuple<string, float, string> e in events.Where(e => e.Item1 == parameter && e.Item2 > before && e.Item2 <= after).ToList()){
				Engine.Send(gameObject, e.Item3, null);
			}
		}
	}
}

}
