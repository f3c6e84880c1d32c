using UnityEngine;
public class RandomAnimationTimeScriptSlow : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
		// Plays the default take at half speed.
		animation["Default Take"].speed = 0.5f;
	}
}
