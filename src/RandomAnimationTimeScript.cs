/*
 * Starts the "Default Take" animation at a random point in its length, so copies of the same
 * object do not move in step.
 */
using UnityEngine;
public class RandomAnimationTimeScript : MonoBehaviour
{
	private void Awake () 
	{
		animation["Default Take"].time = Random.Range(0.0f , animation["Default Take"].length);
	}
}
