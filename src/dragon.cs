using UnityEngine;

/// <summary>
/// The boss. playerGUI draws a tenth of the screen per life, so 8 lives fit beside the bar's
/// margin.
/// </summary>
public class dragon : MonoBehaviour {

public int lives = 8;
}
