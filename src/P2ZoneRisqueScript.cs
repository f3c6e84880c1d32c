using UnityEngine;

/// <summary>
/// Darkens the scene's ambient light and warns the player's script while he is inside the zone. On
/// leaving, the light is restored and the risk is cleared.
/// </summary>
public class P2ZoneRisqueScript : MonoBehaviour
{



		void OnTriggerEnter (Collider other)
		{

			
				if (other.tag == "Player") {
					
						P2DynamicPlayerScript moveScript = other.GetComponent<P2DynamicPlayerScript> ();
						moveScript.RemarqueRisque ();
						RenderSettings.ambientLight = new Color (0, 0, 0, 255);

				}
		
		}

		void OnTriggerExit (Collider other)
		{
		
				if (other.tag == "Player") {
			
						EndZone (other);
				}
		}

		public void EndZone (Collider _o)
		{
		
				P2DynamicPlayerScript moveScript = _o.GetComponent<P2DynamicPlayerScript> ();
				moveScript.AucunRisque ();
				RenderSettings.ambientLight = new Color (60, 60, 60, 255);
		
		}

		/// <summary>
		/// Restores only the light; the player's script is not told the risk has ended.
		/// </summary>
		public void EndZone ()
		{
				RenderSettings.ambientLight = new Color (60, 60, 60, 255);
		
		}
}
