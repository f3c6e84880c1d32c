/*
 * Starts the object's default animation clip at a random point between zero and its length.
 */
using UnityEngine;

public class AnimRandomStart : MonoBehaviour {
	string AnimationName;
	
	void Awake ()
	{
		AnimationName = animation.clip.name;
		
		animation [AnimationName].time = Random.Range (0, animation [AnimationName].length);
	}
	
}
