using UnityEngine;

/// <summary>
/// A barrel that breaks when the hero's attack hits it.
/// </summary>
public class barrelScript : MonoBehaviour {

public void destroyMe(){
	Destroy(gameObject);
}
}
