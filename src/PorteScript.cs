/*
 * Breaks a door when the fairy hits its trigger fast enough. On breaking, it spawns particles
 * pushed along the fairy's horizontal direction, plays its sound and destroys itself.
 */
using UnityEngine;

public class PorteScript : MonoBehaviour {
	
	public GameObject ParticulesPorte;
	public GameObject SonPorte;
	private GameObject Fee;
	private GameObject ObjectSpawned;
	private void Awake()
	{
		Fee = GameObject.FindWithTag("Fee");
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Fee")
		{
			P2DynamicFeeScript F = Fee.GetComponent<P2DynamicFeeScript>();
			// For example, with MaxForce 3, GetMagnitude must be at least 6. Slower contact does
			// nothing, and without a particles prefab the door never breaks.
			if(F.GetMagnitude() >= F.MaxForce*2 && ParticulesPorte)
			{
				ObjectSpawned = Instantiate(ParticulesPorte , transform.position , transform.rotation) as GameObject ;
				// The particles fly at twice the fairy's horizontal move direction, so the debris
				// scatters the way she was moving.
				ObjectSpawned.particleEmitter.worldVelocity = new Vector3(F.GetMoveDirectionX()*2,0,0) ;
				Instantiate(SonPorte, transform.position, transform.rotation );
				Destroy(gameObject) ;
			}
		}
	}
}
