using UnityEngine;

/// <summary>
/// Moves a CharacterController player toward the fairy along x, with a two-unit dead zone, and
/// applies gravity. The trigger scripts change his abilities and speed through the public methods.
/// </summary>
public class ProtoPlayerScript : MonoBehaviour
{
		public GameObject Fee;
		public GameObject JumpSound;

		public float speed = 6.0f;
		public GameObject HurtSound;
		bool CanJumpBool;
		public float jumpSpeed = 8.0f;
		public float gravity = 20.0f;
		public float pushPower = 2.0f;

		private Vector3 moveDirection = Vector3.zero;

		public void CanJump ()
		{
				CanJumpBool = true;
		}

		public void IncreaseSpeed ()
		{
				speed = 12;
		}

		public void CanHit ()
		{
				ProtoFeeScript feeScript = Fee.GetComponent<ProtoFeeScript> ();
				feeScript.CanHit ();
		}

		public void Hurt ()
		{
				CharacterController moveController = GetComponent ("CharacterController") as CharacterController;
				Instantiate (HurtSound, transform.position, transform.rotation);
				// The knockback is (-50, -50, 0) in his own local axes, scaled by speed and
				// applied once, in a single Move this frame.
				moveDirection = new Vector3 (50, 50, 0);
				moveDirection = transform.TransformDirection (-moveDirection);
				moveDirection *= speed;	
				moveController.Move (moveDirection * Time.deltaTime);

		}

		void OnTriggerEnter (Collider other)
		{
				
				if (other.tag == "Monstre") {
						
						Hurt ();
				}
		
		}

		public void BeShy ()
		{
				speed = 1;
		}

		public void BeStrong ()
		{
				speed = 3;
		}

		void Update ()
		{
				CharacterController moveController = GetComponent ("CharacterController") as CharacterController;
				if (moveController.isGrounded == true) {
				
						moveDirection = new Vector3 (0, 0, 0);	
						// Example: with the fairy at x 10, a player at 7 moves right because 8 >
						// 7. A player at 9 stands still, since neither test holds.
						if (Fee.transform.position.x - 2 > transform.position.x) {
								moveDirection = new Vector3 (1, 0, 0);
						}
			
						if (Fee.transform.position.x + 2 < transform.position.x) {
								moveDirection = new Vector3(-1, 0, 0);
						}
				
						moveDirection = transform.TransformDirection (moveDirection);
						// Jumping is only checked while he is grounded, and only after CanJump has
						// been received.
						moveDirection *= speed;	
				
						if ((Input.GetButton ("Jump")) && CanJumpBool) {
								Instantiate (JumpSound, transform.position, transform.rotation);
								moveDirection.y = jumpSpeed;
						}
				}
				
				// While he is airborne the vertical speed keeps falling by gravity each second. On
				// the ground it is rebuilt every frame, so it stays at one frame's worth of
				// gravity.
				moveDirection.y -= gravity * Time.deltaTime;
				moveController.Move (moveDirection * Time.deltaTime);	
		}
}
