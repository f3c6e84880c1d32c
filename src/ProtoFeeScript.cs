using UnityEngine;

public class ProtoFeeScript : MonoBehaviour
{
		
		public Camera OrthoCamera;
		public bool CanHitBool;

		public void CanHit ()
		{
				CanHitBool = true;
		}

		void Update ()
		{
				// Moves towards the mouse at 50 times the distance per second, so it slows as it
				// gets close, but never past it in one frame; z is kept at 0.
				Vector3 worldMousePosition = OrthoCamera.ScreenToWorldPoint (Input.mousePosition);
		
				Vector3 forward = new Vector3 (worldMousePosition.x - transform.position.x, worldMousePosition.y - transform.position.y, 0);
				forward = transform.TransformDirection (forward);
				forward *= 50;			
				transform.Translate (forward * Mathf.Min (Time.deltaTime, 0.02f));
		
		}
}
