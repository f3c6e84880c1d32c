using UnityEngine;

/// <summary>
/// Tracks the mouse's per-frame motion. A fairy that is allowed to hit can knock this monster away
/// by swiping through it, marking its child "Monstre" as dead and destroying the monster one second
/// later.
/// </summary>
public class ProtoMonstreScript : MonoBehaviour
{


		public float puissance = 5.0f;
		public GameObject ExplosionSound;

		private Vector2 Oldmp;
		private Vector2 mp;
		private Vector2 MouseVelocity;

		void Awake ()
		{
				Oldmp = new Vector2 (0, 0);
				mp = new Vector2 (0, 0);
				MouseVelocity = new Vector2 (0, 0);
		}

		// Update is called once per frame
		void Update ()
		{
				mp = Input.mousePosition;
				// Old minus new, so x is positive when the mouse moves left. Example: going from
				// 300 to 280 gives 20, and with puissance 5 the force is -100 on x.
				MouseVelocity = Oldmp - mp;
				Oldmp = Input.mousePosition;
		}

		void OnTriggerEnter (Collider other)
		{

				if (other.tag == "Fee") {
			
						ProtoFeeScript fee = other.GetComponent<ProtoFeeScript> ();
						// The swipe must move more than 10 pixels leftward in a single frame, and
						// the fairy must have been granted CanHit.
						if (fee.CanHitBool && MouseVelocity.x > Mathf.Abs (10)) {
				
								transform.FindChild ("Monstre").tag = "Mort";				
								Instantiate (ExplosionSound, transform.position, transform.rotation);
								rigidbody.AddForce (-MouseVelocity.x * puissance, 0, 0);
								Destroy (gameObject, 1);
						}
						

				}
		
		}

		void DoForce ()
		{
	
				if (MouseVelocity.x > Mathf.Abs (10)) {
						rigidbody.AddForce (-MouseVelocity.x * puissance, 0, 0);
						Destroy (gameObject, 1);
				}
		}
}
