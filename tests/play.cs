using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes of the start as a player would: fresh saved settings, then taps on what the
/// screen shows, tilt and waiting.
/// </summary>
static class play {
	static StringWriter output;

	// What the engine printed since fresh().
	public static string said { get { return output.ToString(); } }

	public static void fresh(){
		PlayerPrefs.path = Path.GetTempFileName();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Input.acceleration = Vector3.zero;
		Engine.quit = false;
		Console.SetOut(output = new StringWriter());
		scenes.register();
	}

	public static void load(int scene){
		Engine.Load(scene);
		Engine.Frame();
	}

	public static void start(int scene){
		fresh();
		load(scene);
	}

	public static bool shows(string text){
		return GUI.record.Any(c => c.Item3.StartsWith(text));
	}

	// Taps the middle of the nth control drawn with this text or texture, and lets a frame pass
	// to draw what follows.
	public static void tap(string text, int nth = 0){
		Rect r = GUI.record.Where(c => c.Item3 == text).ElementAt(nth).Item2;
		Engine.Tap(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame();
	}

	// Plays frames until done, for at most the given seconds.
	public static bool until(Func<bool> done, float seconds){
		for (float t = 0; t < seconds && !done(); t += Engine.frame){
			Engine.Frame();
		}
		return done();
	}

	public static T find<T>(string name){
		return GameObject.Find(name).GetComponent<T>();
	}
}
