/*
 * Plays a scripted elevator breakdown the first time the player enters the zone. Etape drives a
 * state machine in Update. Stage 1 freezes the player and plays the door animation. Stage 2 waits
 * 1 second, swaps in FauxPlayer, sets the gears and starts the smoke. Stages 3 to 12 shake the
 * camera ten times, 0.1 seconds apart. Stage 14 darkens the screen for 2 seconds while the
 * elevator and camera drop. Stage 15 fades back in after moving the player. Stage 16 restores the
 * player after 2 seconds.
 */
using UnityEngine;

public class ZoneAscenseur : MonoBehaviour {

	public GameObject FauxPlayer;
	public GameObject FauxPlayer2;
	public GameObject Ascenseur;
	public GameObject Porte;
	public GameObject FonduNoir;
	public Transform MainCamera;
	public Transform Rouage1;
	public Transform Rouage2;
	public GameObject Smoke;
	public GameObject SonDeconne;
	public float Tremblement = 0.1f;
	private GameObject Player;
	private int Etape;
	private Vector3 CamPos;
	private float CPT;
	
	private void Awake()
	{
		Player = GameObject.FindWithTag("Player");
	}
	
	private void OnTriggerEnter( Collider other )
	{
		// The Etape == 0 check makes the zone fire only once.
		if ( other.tag == "Player" && Etape == 0 ) 
		{
			Etape=1;

			Instantiate(SonDeconne, transform.position, transform.rotation);
		}
	}
	
	private void Etape1()
	{
		P2DynamicPlayerScript P = Player.GetComponent<P2DynamicPlayerScript>();
		P.NewEtat("ignore");
		P.SetAttitude("static");
		P.ResetMoveDirection();
		Porte.animation.Play();
		Etape++;
		CPT = 1;
	}
	
	private void Etape2()
	{
		if(CPT <=0)
		{
			Renderer R = Player.GetComponent<Renderer>();
			R.enabled = false;
			FauxPlayer.renderer.enabled = true;
			Rouage1.rotation = new Quaternion(10, 90, -90, Rouage1.rotation.w);
			Rouage2.rotation = new Quaternion(10, 90, -90, Rouage1.rotation.w);
			Etape++;
			CPT = 0.1f;
			FauxPlayer.transform.position = Player.transform.position;
			// CamPos is the camera's rest position. Each shake is an offset from it rather than
			// adding up, and stage 14 puts the camera back there.
			CamPos = MainCamera.transform.position;
			ParticleEmitter E = Smoke.GetComponent<ParticleEmitter>();
			E.emit = true ;
		}
		else
		{
			CPT -= Time.deltaTime;
		}
	}
	
	private void Etape3()
	{
		if(CPT <=0)
		{
			// For example, Tremblement 0.1 moves each axis by up to 0.1 from CamPos.
			MainCamera.transform.position = CamPos + new Vector3(Random.Range(-Tremblement, Tremblement) , Random.Range(-Tremblement, Tremblement) , Random.Range(-Tremblement, Tremblement));
			Etape++;
			CPT = 0.1f;
		}
		else
		{
			CPT -= Time.deltaTime;
		}
	}
	
	private void Etape4()
	{
		CPT = 2.0f;
		Etape++;
	}
	
	private void Etape5()
	{
		// Alpha moves toward 255 at 1 per second. Over the 2 seconds, the elevator drops 50 units
		// per second and the camera 5 units per second.
		float Alpha = Mathf.MoveTowards(FonduNoir.renderer.material.color.a , 255 , Time.deltaTime);
		FonduNoir.renderer.material.color = new Color(0,0,0,Alpha);
		Ascenseur.transform.Translate(new Vector3(0,-Time.deltaTime*50,0));
		MainCamera.Translate(new Vector3(0,-Time.deltaTime*5,0));
		if(CPT <=0)
		{
			MainCamera.position = CamPos;
			// The player takes FauxPlayer2's x and y but keeps its own z.
			Player.transform.position = new Vector3(FauxPlayer2.transform.position.x,FauxPlayer2.transform.position.y,Player.transform.position.z);
			Etape++;
			CPT = 2.0f;
		}
		else
		{
			CPT -= Time.deltaTime;
		}
	}
	
	private void Etape6()
	{
		float Alpha = Mathf.MoveTowards(FonduNoir.renderer.material.color.a , 0 , Time.deltaTime);
		FonduNoir.renderer.material.color = new Color(0,0,0,Alpha);
		if(CPT <=0)
		{
			Etape++;
			FauxPlayer2.animation.Play();
			CPT = 2.0f;
		}
		else
		{
			CPT -= Time.deltaTime;
		}
	}
	
	private void Etape7()
	{
		if(CPT <=0)
		{
			FauxPlayer2.renderer.enabled = false;
			Player.renderer.enabled = true;
			P2DynamicPlayerScript P = Player.GetComponent<P2DynamicPlayerScript>();
			P.NewEtat("normal");
			P.SetAttitude("static");
			Etape++;
		}
		else
		{
			CPT -= Time.deltaTime;
		}
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		// The checks are separate ifs in ascending order, so when a stage advances, the next stage
		// starts in the same frame. Stage 17 matches no branch, which ends the sequence.
		if(Etape == 1)
		{
			Etape1();
		}
		if(Etape == 2)
		{
			Etape2();
		}
		// Each Etape3 call shakes once and increments Etape, so this range gives ten shakes.
		if(Etape >= 3 && Etape < 13)
		{
			Etape3();
		}
		if(Etape == 13)
		{
			Etape4();
		}
		if(Etape == 14)
		{
			Etape5();
		}
		if(Etape == 15)
		{
			Etape6();
		}
		if(Etape == 16)
		{
			Etape7();
		}
		
	}
}
