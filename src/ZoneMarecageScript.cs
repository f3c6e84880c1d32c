using UnityEngine;

/// <summary>
/// Slows the player to half speed inside the swamp, and the Marais object sinks while he stays.
/// When he leaves, his speed goes back to 1 and Marais returns to where it was at Awake.
/// </summary>
public class ZoneMarecageScript : MonoBehaviour
{

		public GameObject Marais;
		bool dedans;
		Vector3 OriginalPos;
		GameObject Player;
		
		void Awake ()
		{
				Player = GameObject.FindWithTag ("Player");
				OriginalPos = Marais.transform.position;
		}
		void OnDrawGizmos ()
		{
				Gizmos.color = new Color (1, 150 / 255f, 25 / 255f, 1);
				Gizmos.DrawWireCube (Marais.transform.position, Marais.transform.localScale);
		}

		void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Player") {
						// The speed change goes to the player found by tag in Awake, not to the
						// collider that entered.
						P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript> ();
						moveScript.ChangeSpeed (0.5f);
						dedans = true;
				}
		}

		void OnTriggerExit (Collider other)
		{
				if (other.tag == "Player") {
						P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript> ();
			 			moveScript.ChangeSpeed (1f);
						dedans = false;
						Marais.transform.position = OriginalPos;
				}
		}

		void Enfoncer ()
		{
				// At 0.1 units per second along Marais's local down axis, five seconds inside sink
				// it about 0.5 units.
				Vector3 Allez = new Vector3 (0, -0.1f, 0) * Time.deltaTime;
				Marais.transform.Translate (Allez);
		}

		void Update ()
		{
				if (dedans) {
						Enfoncer ();
				}
		}
}
