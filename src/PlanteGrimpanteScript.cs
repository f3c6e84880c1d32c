/*
 * Grows a climbing plant upward once the fairy, holding the plant power, has stayed in its trigger
 * for TimeToGrowUp seconds. Entering the trigger hides the fairy and arms the countdown in
 * Compteur; leaving before Locked is set cancels the attempt. When the countdown ends, Locked is
 * set and MovePlante raises the plant each frame until ActualSize reaches SizeMax. FinirGrowUp
 * then plays the end sound, stops the particles and shows the fairy again. From that point
 * EndGrowUp makes Update and both triggers do nothing.
 */
using UnityEngine;
public class PlanteGrimpanteScript : MonoBehaviour {
	
	public GameObject ParticulesPlante;
	public AudioClip PlantePousse;
	public AudioClip PlanteFin;
	public AudioClip FeePlante;
	public float TimeToGrowUp = 2.0f;
	public float SizeMax = 10.0f;
	public float GrowUpSpeed = 5.0f;
	public bool isUpper;
	public GameObject Cible;
	public float cptGrowUp;
	public bool Locked;
	public float OldPositionFee;
	public bool EndGrowUp;
	public float ActualSize;

	private void Awake()
	{
		// Re-entering the trigger resets this too, so each attempt needs the full TimeToGrowUp.
		cptGrowUp = TimeToGrowUp;
		Cible = GameObject.FindWithTag("Fee");
	}
	
	private void OnTriggerEnter( Collider other )
	{
		if(other.tag == "Fee" && EndGrowUp == false)
		{
			P2DynamicFeeScript F = Cible.GetComponent<P2DynamicFeeScript>();
			if(F.PouvoirPlante == true)
			{
				// The fairy sound is skipped while the AudioSource is already playing.
				if(FeePlante && !audio.isPlaying)
				{
					audio.clip = FeePlante;
					audio.Play();
				}
				ParticulesPlante.particleEmitter.emit = true ;
				F.JeDisparais();
				F.SetInvisible(true);
				isUpper = true;
			 	cptGrowUp = TimeToGrowUp;
			}
		}
	}
	
	private void OnTriggerExit( Collider other )
	{
		// Once Locked is set, leaving no longer cancels, so the plant keeps growing after the
		// fairy has gone.
		if(other.tag == "Fee" && Locked == false && EndGrowUp == false)
		{
			P2DynamicFeeScript F = Cible.GetComponent<P2DynamicFeeScript>();
			if(F.PouvoirPlante == true)
			{
				ParticulesPlante.particleEmitter.emit = false ;
				F.SetInvisible(false);
				isUpper = false;
				Locked = false;
			}
		}
	}
	
	private void Verifier()
	{
		if(Locked == true)
		{
			MovePlante();
		}
		else
		{
			Compteur();
		}
	}
	
	private void MovePlante()
	{
		// For example, GrowUpSpeed 5 at 60 frames per second raises the plant about 0.083 units
		// per frame, so reaching SizeMax 10 takes about 2 seconds.
		float Increment = Time.deltaTime*GrowUpSpeed;
		transform.Translate(new Vector3(0 , Increment , 0));
		ActualSize += Increment;
		if(ActualSize >= SizeMax)
		{
			FinirGrowUp();
		}
	}
	
	private void FinirGrowUp()
	{
		if(PlanteFin)
		{
			audio.clip = PlanteFin;
			audio.Play();
		}
		EndGrowUp = true;
		ParticulesPlante.particleEmitter.emit = false ;
		P2DynamicFeeScript F = Cible.GetComponent<P2DynamicFeeScript>();
		F.SetInvisible(false);
	}
	
	private void MovePlante_old()
	{
		float posFee = Cible.transform.position.y;
		if(posFee > OldPositionFee)
		{
			float increM = posFee - OldPositionFee;
			transform.Translate(new Vector3(0 , increM , 0));
			ActualSize += increM;
		}
		OldPositionFee = posFee;
		if(ActualSize >= SizeMax)
		{
			EndGrowUp = true;
		}
	}
	
	private void Compteur()
	{
		if(isUpper == true)
		{
			cptGrowUp -= Time.deltaTime;
			// Setting Locked makes Verifier call MovePlante from then on, so this sound plays only
			// once.
			if(cptGrowUp <=0)
			{
				if(PlantePousse)
				{
					audio.clip = PlantePousse;
					audio.Play();
				}
				Locked = true;
			}
		}
	}
	
	private void Update()
	{
		if(EndGrowUp == false)
		{
			Verifier();
		}
	}
}
