// A plain stand-in for the Unity engine: the frame loop, scenes, messages, coroutines and the
// player's touches. Only the start and the tests call this class; the scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	public const float frame = 0.02f;
	public static bool quit;
	internal static int pendingLevel = -1;
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
	static Dictionary<int, Tuple<string, Action>> scenes = new Dictionary<int, Tuple<string, Action>>();
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
	static List<Routine> routines = new List<Routine>();
	// Each touch: its position from the bottom-left, its first and its last frame.
	static List<Tuple<Vector2, int, int>> presses = new List<Tuple<Vector2, int, int>>();
	static int frameCount;

	class Routine {
		public MonoBehaviour owner;
		public IEnumerator steps;
		public double due;
		public int frame;
	}

	public static void AddScene(int index, string name, Action build){
		scenes[index] = Tuple.Create(name, build);
	}

	// Keeps an object out of the scene, to be copied in by Instantiate.
	public static GameObject Prefab(GameObject go){
		objects.Remove(go);
		return go;
	}

	// All objects of the scene go, the builder makes the new ones, and they wake.
	public static void Load(int index){
		objects.ForEach(o => o.destroyed = true);
		objects.Clear();
		routines.Clear();
		destroys.Clear();
		Physics.Reset();
		Application.loadedLevel = index;
		Application.loadedLevelName = scenes[index].Item1;
		scenes[index].Item2();
		Console.WriteLine("loaded scene " + index + " " + scenes[index].Item1);
		objects.ToList().ForEach(Awake);
	}

	static void Awake(GameObject go){
		Send(go, "Awake", null);
	}

	internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
		GameObject copy = new GameObject(original.name + "(Clone)");
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		copy.transform.localScale = original.transform.localScale;
		foreach (Component c in original.components.Where(c => !(c is Transform))){
			Component k = (Component)c.Clone();
			k.gameObject = copy;
			copy.components.Add(k);
		}
		Awake(copy);
		return copy;
	}

	// A touch at x, y pixels from the top-left, begun and lifted in one frame.
	public static void Tap(float x, float y){
		Hold(x, y, frame);
	}

	// A touch held for the given seconds of frames.
	public static void Hold(float x, float y, float seconds){
		int frames = Math.Max(1, (int)Math.Round(seconds / frame));
		presses.Add(Tuple.Create(new Vector2(x, Screen.height - y), frameCount + 1, frameCount + frames));
		Run(frames * frame);
	}

	public static void Run(float seconds){
		for (int i = 0; i < Math.Round(seconds / frame) && !quit; i++){
			Frame();
		}
	}

	static List<MonoBehaviour> Scripts(){
		return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
	}

	public static void Frame(){
		frameCount++;
		Input.touches = presses.Select(p => new Touch{position = p.Item1, phase = p.Item2 == frameCount ? TouchPhase.Began : TouchPhase.Stationary}).ToArray();
		Time.now += Time.deltaTime;
		foreach (MonoBehaviour s in Scripts().Where(s => !s.started)){
			s.started = true;
			Call(s, "Start", null);
		}
		if (Time.timeScale > 0){
			Scripts().ForEach(s => Call(s, "FixedUpdate", null));
			Physics.Step();
		}
		Scripts().ForEach(s => Call(s, "Update", null));
		foreach (Routine r in routines.ToList()){
			if (r.owner.gameObject.destroyed){
				routines.Remove(r);
			}else if (r.frame < frameCount && Time.now + 0.0001 >= r.due){
				Resume(r);
			}
		}
		objects.SelectMany(o => o.components.OfType<Animator>()).ToList().ForEach(a => a.Tick());
		Scripts().ForEach(s => Call(s, "LateUpdate", null));
		GUI.record.Clear();
		Scripts().ForEach(s => Call(s, "OnGUI", null));
		foreach (KeyValuePair<Object, double> d in destroys.Where(d => Time.now + 0.0001 >= d.Value).ToList()){
			destroys.Remove(d);
			Remove(d.Key as GameObject);
		}
		if (pendingLevel >= 0){
			int index = pendingLevel;
			pendingLevel = -1;
			Load(index);
		}
		presses.RemoveAll(p => p.Item3 <= frameCount);
	}

	static void Remove(GameObject go){
		if (go != null){
			go.destroyed = true;
			objects.Remove(go);
			go.transform.children.ToList().ForEach(c => Remove(c.gameObject));
		}
	}

	// The scripts' messages are found by name, public or private, and take their argument or none.
	internal static void Send(GameObject go, string message, object arg){
		foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList()){
			Call(s, message, arg);
		}
	}

	static void Call(MonoBehaviour s, string message, object arg){
		string key = s.GetType().FullName + "." + message;
		MethodInfo m;
		if (!methods.TryGetValue(key, out m)){
			methods[key] = m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
		if (m != null){
			try {
				m.Invoke(s, m.GetParameters().Length == 0 ? null : new object[]{arg});
			} catch (TargetInvocationException e){
				Log(e.InnerException, s.GetType().Name + "." + message);
			}
		}
	}

	static void Log(Exception e, string where){
		Console.WriteLine(e.GetType().Name + ": " + e.Message + " in " + where);
	}

	internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps){
		Routine r = new Routine{owner = owner, steps = steps};
		routines.Add(r);
		Resume(r);
	}

	// Runs the coroutine to its next yield: a WaitForSeconds resumes it that many scaled seconds
	// later, anything else on the next frame.
	static void Resume(Routine r){
		try {
			if (!r.steps.MoveNext()){
				routines.Remove(r);
				return;
			}
		} catch (Exception e){
			Log(e, r.owner.GetType().Name);
			routines.Remove(r);
			return;
		}
		WaitForSeconds wait = r.steps.Current as WaitForSeconds;
		r.due = Time.now + (wait == null ? 0 : wait.seconds);
		r.frame = frameCount;
	}
}

}
