using UnityEngine;

/// <summary>
/// Turns the head to face its target each frame, once a target is set. ResetRotation returns it to
/// the world's identity rotation.
/// </summary>
public class P2TeteScript : MonoBehaviour
{


		GameObject Cible;

		public void NewCible (GameObject _e)
		{
				Cible = _e;
		}

		public void ResetRotation ()
		{
				transform.rotation = Quaternion.identity;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (Cible) {
					
						transform.LookAt (Cible.transform.position);
				}
		}
}
