// A plain stand-in for the Unity engine: immediate GUI, skins, textures and resources. What OnGUI
// draws in a frame is kept as a record of the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public enum ScaleMode { StretchToFill }

public class Texture : Object {
}

public class Texture2D : Texture {
}

public class GUIStyleState {
	public Color textColor = Color.white;
}

public class GUIStyle {
	public int fontSize;
	public GUIStyleState normal = new GUIStyleState();
}

public class GUISkin : Object {
	public GUIStyle button = new GUIStyle();
	public GUIStyle box = new GUIStyle();
	public GUIStyle label = new GUIStyle();
}

public static class GUI {
	public static GUISkin skin;
	// Each control drawn in the last frame: kind, rect, text or texture name.
	public static List<Tuple<string, Rect, string>> record = new List<Tuple<string, Rect, string>>();

	static void Draw(string kind, Rect position, string text){
		record.Add(Tuple.Create(kind, position, text));
	}

	// A touch that begins inside the rect on this frame is a click.
	public static bool Button(Rect position, string text){
		Draw("Button", position, text);
		return Input.touches.Any(t => t.phase == TouchPhase.Began && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
	}

	public static bool Button(Rect position, Texture image){
		return Button(position, image.name);
	}

	public static void Label(Rect position, string text){
		Draw("Label", position, text);
	}

	public static void Box(Rect position, string text){
		Draw("Box", position, text);
	}

	public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect){
		Draw("Texture", position, image.name);
	}
}

// Loads the placeholders in Resources/ beside the program, by name in any case: .guiskin files as
// skins, the others as textures. Each is loaded once, as the engine keeps its assets.
public static class Resources {
	static Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

	public static Object Load(string path){
		if (!loaded.ContainsKey(path)){
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources")).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), path, StringComparison.OrdinalIgnoreCase));
			Object asset = file == null ? null : file.EndsWith(".guiskin") ? new GUISkin() : new Texture2D();
			if (asset != null){
				asset.name = Path.GetFileNameWithoutExtension(file);
			}
			loaded[path] = asset;
		}
		return loaded[path];
	}
}

}
