/*
 * Grants the fairy the plant power through a short scripted scene. Once its renderer is enabled,
 * Apparition freezes the player and raises the rock with a dust effect, then sets Ready. While
 * Ready, the player standing in the trigger starts Activation. Activation replaces the player with
 * HerosTouche and enlarges the fairy. About 5 seconds later, Etape1 restores both, sets
 * PouvoirPlante and shows the bubble. Etape only moves forward, from 0 to 1 to 2, so each stage
 * runs once.
 */
using UnityEngine;
public class RocheMagiqueScript : MonoBehaviour {
	
	public GameObject ParticuleTerre;
	public GameObject HerosTouche;
	public GameObject ParticulePierre;
	public GameObject SonNouveauPouvoir;
	public GameObject SonRoche;
	public GameObject Bulle;
	private float RocheY;
	private bool Ready;
	private GameObject Player;
	private GameObject objectSpawned;
	private GameObject Fee;
	private int Etape;
	private float CPT;
	
	private void Awake()
	{
		Player = GameObject.FindWithTag("Player");
		Fee = GameObject.FindWithTag("Fee");
	}
	
	private void Apparition()
	{
		P2DynamicPlayerScript P = Player.GetComponent<P2DynamicPlayerScript>();
		// On the first call only, objectSpawned is still null: this spawns the dust and sound,
		// records the start height and freezes the player.
		if(objectSpawned == null)
		{
			Vector3 SpawnPosition = new Vector3(transform.position.x , transform.position.y + 5.25f, transform.position.z - 5.0f);
			objectSpawned = Instantiate(ParticuleTerre, SpawnPosition , transform.rotation) as GameObject ;
			Instantiate(SonRoche, transform.position, transform.rotation );
			RocheY = transform.position.y;
			P.NewEtat("ignore");
			P.SetAttitude("regardDroit");
			P.ResetMoveDirection();
		}
		// The step is along local -z at 1 unit per second, but the stop test reads world y, so the
		// rock must be rotated so that this step raises it.
		if(transform.position.y < RocheY + 9)
		{
			transform.Translate(0, 0 , -Time.deltaTime );
		}
		else
		{
			// Removes the dust and gives control back. Ready lets the trigger start Activation.
			Destroy(objectSpawned);
			P.NewEtat("normal");
			Ready = true;
		}
	}
	
	private void Activation()
	{
		if(Etape == 0)
		{
			P2DynamicPlayerScript P = Player.GetComponent<P2DynamicPlayerScript>();
			P.NewEtat("ignore");
			P.ResetMoveDirection();
			P2DynamicFeeScript F = Fee.GetComponent<P2DynamicFeeScript>();
			F.ChangeSizeGrow(8 , 4);
			ParticulePierre.particleEmitter.emit = true;
			Player.renderer.enabled = false;
			HerosTouche.transform.position = Player.transform.position;
			HerosTouche.renderer.enabled = true;
			Etape ++;
			// CPT 5 gives Etape1 a delay of five seconds.
			CPT = 5;
			Instantiate( SonNouveauPouvoir , transform.position , transform.rotation );
		}
	}
	
	private void Etape1()
	{
		// The stage ends on the first frame CPT drops below zero.
		if(CPT < 0)
		{
			P2DynamicPlayerScript P = Player.GetComponent<P2DynamicPlayerScript>();
			ParticulePierre.particleEmitter.emit = false;
			P2DynamicFeeScript F = Fee.GetComponent<P2DynamicFeeScript>();
			F.ChangeSizeGrow(1 , 0);
			F.PouvoirPlante = true;
			Player.renderer.enabled = true;
			HerosTouche.renderer.enabled = false;
			Etape++;
			P.NewEtat("normal");
			if(Bulle)
			{
				Bulle.animation.Play("BulleApparait");
			}
		}
		else
		{
			CPT -= Time.deltaTime;
		}
	}
	
	//TRIGGERS
	private void OnTriggerStay( Collider other )
	{
		// Together with Etape++ in Activation, the Etape == 0 check grants the power only once.
		if (other.tag == "Player" && Ready == true && Etape == 0)
		{
			Activation();
		}
	}
		
	
	// Update is called once per frame
	void Update ()
	{
		// Apparition waits for the renderer to be enabled, so the rock rises only after something
		// else shows it.
		if(renderer.enabled == true && Ready == false)
		{
			Apparition();
		}
		
		if(Etape == 1)
		{
			Etape1();
		}
	}
}
