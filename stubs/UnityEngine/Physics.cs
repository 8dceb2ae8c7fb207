// A plain stand-in for the Unity engine: bodies, box colliders, contacts and raycasts, with no rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public enum ForceMode { Force, VelocityChange }

public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1;
	public bool useGravity = true;
	/// <summary>
	/// Has no effect here, as bodies never turn in this stub.
	/// </summary>
	public bool freezeRotation;

	public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force){
		velocity += mode == ForceMode.VelocityChange ? force : force * (Engine.frame / mass);
	}
}

// An axis-aligned box: center is its offset from the object's position.
public class Collider : Component {
	public Vector3 center;
	public Vector3 size = new Vector3(1, 1, 1);
	public bool isTrigger;

	internal float Min(int axis){ return Physics.Axis(transform.position + center, axis) - Physics.Axis(size, axis) / 2; }
	internal float Max(int axis){ return Physics.Axis(transform.position + center, axis) + Physics.Axis(size, axis) / 2; }
}

/// <summary>
/// Collides as a box of the inherited size here, with no radius or height, unlike Unity's
/// CapsuleCollider.
/// </summary>
public class CapsuleCollider : Collider {
}

public class Collision {
	public Vector3 relativeVelocity;
	public GameObject gameObject;
	public Collider collider;
}

public struct RaycastHit {
	public Collider collider;
	public float distance;
}

public static class Physics {
	public const float gravity = -9.81f;
	static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

	internal static float Axis(Vector3 v, int axis){
		return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
	}

	static Vector3 Along(int axis, float d){
		return new Vector3(axis == 0 ? d : 0, axis == 1 ? d : 0, axis == 2 ? d : 0);
	}

	static List<T> All<T>(){
		return Engine.objects.SelectMany(o => o.components.OfType<T>()).ToList();
	}

	internal static void Reset(){
		touching.Clear();
	}

	// Moves every body one frame, then sends the trigger and collision messages of every overlap
	// and pushes bodies out of solid boxes that have no body.
	internal static void Step(){
		foreach (Rigidbody body in All<Rigidbody>()){
			if (body.useGravity){
				body.velocity.y += gravity * Engine.frame;
			}
			body.transform.position += body.velocity * Engine.frame;
		}
		List<Collider> colliders = All<Collider>();
		HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
		for (int i = 0; i < colliders.Count; i++){
			for (int j = i + 1; j < colliders.Count; j++){
				Collider a = colliders[i], b = colliders[j];
				Rigidbody bodyA = a.rigidbody, bodyB = b.rigidbody;
				if (a.gameObject == b.gameObject || (!bodyA && !bodyB) || !Overlap(a, b)){
					continue;
				}
				Tuple<Collider, Collider> pair = Tuple.Create(a, b);
				now.Add(pair);
				bool first = !touching.Contains(pair);
				if (a.isTrigger || b.isTrigger){
					if (first){
						Engine.Send(a.gameObject, "OnTriggerEnter", b);
						Engine.Send(b.gameObject, "OnTriggerEnter", a);
					}
					continue;
				}
				Vector3 relative = (bodyA ? bodyA.velocity : Vector3.zero) - (bodyB ? bodyB.velocity : Vector3.zero);
				// Two bodies that meet pass through each other here and only get the messages,
				// where Unity separates them; only a body against a solid box with no body is
				// pushed out.
				if (!bodyB){
					PushOut(bodyA, a, b);
				}else if (!bodyA){
					PushOut(bodyB, b, a);
				}
				foreach (string message in first ? new[]{"OnCollisionEnter", "OnCollisionStay"} : new[]{"OnCollisionStay"}){
					Engine.Send(a.gameObject, message, new Collision{relativeVelocity = relative, gameObject = b.gameObject, collider = b});
					Engine.Send(b.gameObject, message, new Collision{relativeVelocity = relative * -1, gameObject = a.gameObject, collider = a});
				}
			}
		}
		// Pairs that no longer overlap just drop out: no OnTriggerExit, OnTriggerStay or
		// OnCollisionExit is sent here, though Unity sends them.
		touching = now;
	}

	static bool Overlap(Collider a, Collider b){
		for (int k = 0; k < 3; k++){
			if (a.Max(k) < b.Min(k) || b.Max(k) < a.Min(k)){
				return false;
			}
		}
		return true;
	}

	// Along the shallowest axis, zeroing the body's velocity on it.
	static void PushOut(Rigidbody body, Collider moving, Collider solid){
		int axis = 0;
		float best = float.MaxValue;
		for (int k = 0; k < 3; k++){
			float up = solid.Max(k) - moving.Min(k), down = moving.Max(k) - solid.Min(k);
			if (Math.Min(up, down) < Math.Abs(best)){
				axis = k;
				best = up < down ? up : -down;
			}
		}
		body.transform.position += Along(axis, best);
		body.velocity -= Along(axis, Axis(body.velocity, axis));
	}

	public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance){
		RaycastHit hit;
		return Raycast(origin, direction, out hit, maxDistance);
	}

	// The nearest box that the ray enters within maxDistance; one that it is inside of at its
	// origin, or leaves there, is not hit. Contacts within 0.001 count as entered at 0.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance){
		hitInfo = new RaycastHit{distance = float.MaxValue};
		direction = direction * (1 / direction.magnitude);
		foreach (Collider c in All<Collider>()){
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int k = 0; k < 3; k++){
				float o = Axis(origin, k), d = Axis(direction, k);
				if (d == 0){
					if (o < c.Min(k) || o > c.Max(k)){
						exit = float.NegativeInfinity;
					}
					continue;
				}
				float t1 = (c.Min(k) - o) / d, t2 = (c.Max(k) - o) / d;
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			if (enter <= exit && enter >= -0.001f && enter <= maxDistance && enter < hitInfo.distance){
				hitInfo.collider = c;
				hitInfo.distance = Math.Max(enter, 0);
			}
		}
		return hitInfo.collider != null;
	}
}

}
