using UnityEngine;

/// <summary>
/// Watches the player's sphere trigger. When a collider tagged Fee enters, it hands that object to
/// the player's P2DynamicPlayerScript as its new target.
/// </summary>
public class P2PlayerSphereScript : MonoBehaviour
{

		public GameObject Player;

		void Awake ()
		{
				Player = GameObject.FindWithTag ("Player");
		}

		void OnTriggerEnter (Collider other)
		{
				print (other.tag);
				if (other.tag == "Fee") {			
						P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript> ();
						moveScript.NewCible (other.gameObject);
				}
		}
}
