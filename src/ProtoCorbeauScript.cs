using UnityEngine;

/// <summary>
/// When the player enters, spawns a Corbeau copy here. This object then drifts up and sideways at
/// two units per second on each axis, moving about four units before it is destroyed two seconds
/// later.
/// </summary>
public class ProtoCorbeauScript : MonoBehaviour
{
		public GameObject Corbeau;
		bool isFlying;
		void OnTriggerEnter (Collider other)
		{
		
				if (other.tag == "Player") {
						isFlying = true;
						Instantiate (Corbeau, transform.position, transform.rotation);
						Destroy (gameObject, 2f);
				}
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		if (isFlying) {
			
			Vector3 movement = new Vector3 (2f, 2f, 0);
			
			transform.Translate (movement * Time.deltaTime);
				}
		}
}
