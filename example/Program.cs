// The host's part: registers the scenes, loads the menu and turns typed commands into the
// phone's taps and tilt, printing what the engine prints.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

scenes.register();
Engine.Load(0);
Engine.Frame();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit"){
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
	string command = words.Length == 0 || numbers.Any(float.IsNaN) ? "" : words[0] + " " + numbers.Length;
	if (command == "tap 2"){
		Engine.Tap(numbers[0], numbers[1]);
	}else if (command == "hold 3"){
		Engine.Hold(numbers[0], numbers[1], numbers[2]);
	}else if (command == "tilt 1"){
		Input.acceleration = new Vector3(numbers[0], 0, 0);
	}else if (command == "wait 1"){
		Engine.Run(numbers[0]);
	}else if (command == "screen 0"){
		GUI.record.ForEach(c => Console.WriteLine(c.Item1 + " " + c.Item2 + " " + c.Item3));
	}else{
		Console.WriteLine("usage: tap X Y | hold X Y SECONDS | tilt X | wait SECONDS | screen | quit (pixels from the top-left of an " + Screen.width + " x " + Screen.height + " screen)");
	}
}
