/*
 * Spawns the Aide prefab here once the Fee enters, then removes itself.
 */
using UnityEngine;

public class ActiverAideScript : MonoBehaviour {
	
	public GameObject Aide;
	
	void OnTriggerEnter (Collider other) {
		if(other.tag == "Fee"){
			Instantiate(Aide,transform.position,transform.rotation);
			Destroy(gameObject);
		}
	}
}
