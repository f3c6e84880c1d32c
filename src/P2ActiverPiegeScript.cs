/*
 * A trap trigger. The player's first entry plays its animation and moves its box collider 2 units
 * along x. After that, any frame the player stays inside reloads scene 0. Finish removes the risk
 * zone and clears the player's risk marker.
 */
using UnityEngine;

public class P2ActiverPiegeScript : MonoBehaviour {
	
	public GameObject ZoneRisque;
	private bool Analyse;
	private GameObject Heros;
	
	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player"){
			Heros = other.gameObject;
			animation.Play();
			BoxCollider boxCol = GetComponent<BoxCollider>();
		    // This moves the collider centre in local space, so the area that kills now lies
		    // beside the trap.
		    boxCol.center = new Vector3(2.0f,0,0);
			Analyse = true;
		}
	}
	
	void OnTriggerStay (Collider other) {
		if(other.tag == "Player" && Analyse){
			Application.LoadLevel(0);
		}	
	}
	
	void Finish () {
		if(ZoneRisque){
			Destroy(ZoneRisque);
			P2ZoneRisqueScript Rscript = ZoneRisque.GetComponent<P2ZoneRisqueScript>();
			Rscript.EndZone();
		}
		P2DynamicPlayerScript Playerscript = Heros.GetComponent<P2DynamicPlayerScript>();
		Playerscript.AucunRisque();
	}
}
