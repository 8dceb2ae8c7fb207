// A plain stand-in for the Unity engine: objects, components, scripts and the transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;

	// A missing or destroyed object tests false.
	public static implicit operator bool(Object o){
		return o != null && !o.destroyed;
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
		// Only a GameObject can be copied in this stub: any other original fails the cast, where
		// Unity copies components and assets too.
		return Engine.Instantiate((GameObject)original, position, rotation);
	}

	public static void Destroy(Object obj, float t = 0){
		if (obj != null){
			// Engine removes only queued GameObjects, so a component destroyed here stays, unlike
			// in Unity, which removes it.
			Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}
	}

	internal Object Clone(){
		return (Object)MemberwiseClone();
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	public Type type;
	public RequireComponent(Type type){
		this.type = type;
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Light light { get { return gameObject.light; } }
	public Collider collider { get { return GetComponent<Collider>(); } }

	public T GetComponent<T>(){
		return gameObject.GetComponent<T>();
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	/// <summary>
	/// Returns nothing here, unlike Unity, which gives back a Coroutine to yield on or stop.
	/// </summary>
	public void StartCoroutine(IEnumerator routine){
		Engine.StartCoroutine(this, routine);
	}

	public static void print(object message){
		Console.WriteLine(message);
	}
}

public class GameObject : Object {
	public Transform transform;
	internal List<Component> components = new List<Component>();

	// A new object joins the running scene.
	public GameObject(string name){
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Light light { get { return GetComponent<Light>(); } }

	public T GetComponent<T>(){
		foreach (Component c in components){
			if (c is T){
				return (T)(object)c;
			}
		}
		return default(T);
	}

	// Also adds the components that the script's [RequireComponent] names.
	public T AddComponent<T>() where T : Component {
		return (T)AddComponent(typeof(T));
	}

	Component AddComponent(Type type){
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)){
			if (!components.Exists(c => r.type.IsInstanceOfType(c))){
				AddComponent(r.type);
			}
		}
		Component added = (Component)Activator.CreateInstance(type);
		added.gameObject = this;
		components.Add(added);
		return added;
	}

	public static GameObject Find(string name){
		// Compares whole names only, while Unity's Find also reads a name with slashes as a path
		// down the hierarchy.
		return Engine.objects.Find(o => o.name == name);
	}
}

// Keeps a world pose; children need not follow their parent's motion.
public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();

	public Transform parent {
		get { return parentTransform; }
		set {
			if (parentTransform != null){
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value != null){
				value.children.Add(this);
			}
		}
	}

	public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public Vector3 up { get { return rotation * Vector3.up; } }
	public int childCount { get { return children.Count; } }

	public Transform GetChild(int index){
		return children[index];
	}

	public Vector3 TransformDirection(Vector3 direction){
		return rotation * direction;
	}

	// Turns by the eulers in degrees, z then x then y, about the object's own axes.
	public void Rotate(Vector3 eulers){
		rotation = rotation * Quaternion.AngleAxis(eulers.y, Vector3.up) * Quaternion.AngleAxis(eulers.x, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(eulers.z, Vector3.forward);
	}

	public void LookAt(Transform target){
		Vector3 d = target.position - position;
		if (d.magnitude == 0){
			return;
		}
		float yaw = (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
		float pitch = -(float)Math.Asin(d.y / d.magnitude) * Mathf.Rad2Deg;
		rotation = Quaternion.AngleAxis(yaw, Vector3.up) * Quaternion.AngleAxis(pitch, new Vector3(1, 0, 0));
	}
}

}
