using UnityEngine;

/// <summary>
/// An enemy viking, troll or drake: the lives, hit state and pain sounds that the hero's attack
/// uses, and the footstep surface that stepSounds sets.
/// </summary>
public class badViking : MonoBehaviour {

public int lives = 3;
public bool isHit;
public bool playAttack;
public bool playAttackUp;
public AudioClip pain1;
public AudioClip pain2;
public string stepSound = "wood";
}
