/*
 * Makes this object a point of interest for the player character once it comes within DistanceMin
 * horizontally and HauteurReperer vertically of the player. Each frame, Update either counts down
 * a cooldown or checks the range and calls RegardeMoi, which makes the object the player's target.
 * After a danger has been spawned, Update instead waits for the player's "douleur" attitude and
 * then destroys the object. Leaving range while targeted, or calling AnnulerFocus, runs
 * JeDisparais, which restarts the cooldown. Once NbrFocus reaches zero, the object is no longer
 * made the target.
 */
using UnityEngine;

public class ObjetCapteurScript : MonoBehaviour {

	public int NbrFocus = 1;
	public float DistanceMin = 5.0f;
	public float HauteurReperer = 10.0f;
	public float TimeNouveauRepere = 3.0f;
	public bool Invisible;
	public bool ForcerInteret;
	public GameObject ParticuleToActive;
	public GameObject PlaySound;
	public GameObject Tuto;
	public GameObject DangerToInstantiate;
	private GameObject Player;
	private float cptNouveauRepere;
	private bool hasPlayedSound;
	private bool TutoOn;
	
	
	private void Awake()
	{
		Player = GameObject.FindWithTag("Player");
	}
	
	 void OnDrawGizmos()
     {
		 Gizmos.color = new Color(0.1f, 0.1f, 0.1f, 0.25f);
		 Gizmos.DrawCube(transform.position, transform.localScale);
         Gizmos.color = new Color(0.1f, 0.1f, 0.1f, 1.0f);
         Gizmos.DrawWireCube(transform.position, transform.localScale);
		if(Player)
		{
         	Gizmos.color = new Color(255.0f, 127.0f, 0f, 255f);
         	// The two orange lines mark the bottom and top of the vertical band that
         	// VerifierReperer tests. Each line is 2*DistanceMin wide and centred on the player's
         	// x.
         	Gizmos.DrawLine(new Vector3(Player.transform.position.x - DistanceMin,Player.transform.position.y - HauteurReperer ,Player.transform.position.z),new Vector3(Player.transform.position.x + DistanceMin,Player.transform.position.y - HauteurReperer ,Player.transform.position.z));
		 	Gizmos.DrawLine(new Vector3(Player.transform.position.x - DistanceMin,Player.transform.position.y + HauteurReperer ,Player.transform.position.z),new Vector3(Player.transform.position.x + DistanceMin,Player.transform.position.y + HauteurReperer ,Player.transform.position.z));
		}
      }
	
	/// <summary>
	/// Clears the forced interest and spends one focus, never going below zero, then leaves the
	/// same way an out-of-range exit does, so the cooldown restarts.
	/// </summary>
	public void AnnulerFocus()
	{
		ForcerInteret = false;
		if(NbrFocus > 0)
		{
			NbrFocus--;
		}
		JeDisparais();
	}
	
	public void JeDisparais()
	{
		// Update skips range checks until this counts down to zero. For example, with
		// TimeNouveauRepere 3 the object cannot be spotted again for about 3 seconds.
		cptNouveauRepere = TimeNouveauRepere;
		P2DynamicPlayerScript P = Player.GetComponent<P2DynamicPlayerScript>();
		// The player only loses sight of the object when GetControle returns false.
		if(!P.GetControle())
		{
			P.PerdreDeVue();
		}
	}
	
	
	private void RegardeMoi()
	{
		// Without a danger prefab, the object competes to become the player's target. With one, it
		// spawns the danger instead and switches Update over to the slap check.
		if(!DangerToInstantiate)
		{
			P2DynamicPlayerScript P = Player.GetComponent<P2DynamicPlayerScript>();
			// A forcing object takes the player's attention: if the current target is another
			// object and focuses remain, the player drops it, goes static and stops moving.
			if(ForcerInteret && P.Cible != this.gameObject && NbrFocus !=0) 
			{
				P.PerdreDeVue();
				P.SetAttitude("static");
				P.ResetMoveDirection();
			}
			if(Invisible == false && NbrFocus !=0)
			{
				if(PlaySound)
				{
					// hasPlayedSound limits the sound and tutorial bubble to the first spotting.
					if(hasPlayedSound == false)
					{
						Instantiate(PlaySound , transform.position, transform.rotation);
						hasPlayedSound = true;
						Tuto.animation.Play("BulleApparait 5s");
					}
				}
				if(ParticuleToActive)
				{
					ParticuleToActive.particleEmitter.emit = true;
				}

				P.NewCible(this.gameObject);
			}
		}
		else
		{
			Instantiate(PlaySound , transform.position, transform.rotation);
			if(ParticuleToActive)
			{
				ParticuleToActive.particleEmitter.emit = true;
			}
			Tuto.animation.Play("BulleApparait 5s"); 
			Instantiate(DangerToInstantiate , transform.position, transform.localRotation);
			// TutoOn stops any further range checks; from now on Update only runs VerifierSlap.
			TutoOn = true;
		}
	}
	
	private void VerifierReperer()
	{
		P2DynamicPlayerScript P;
		// In range means within DistanceMin horizontally and strictly inside plus or minus
		// HauteurReperer vertically. For example, with 5 and 10 and the player at (0,0), an object
		// at (4,9) is in range and one at (5,0) is not.
		if(Mathf.Abs(transform.position.x - Player.transform.position.x) < DistanceMin && transform.position.y > Player.transform.position.y - HauteurReperer && transform.position.y < Player.transform.position.y + HauteurReperer)
		{
			RegardeMoi();
		}
		else
		{
			P = Player.GetComponent<P2DynamicPlayerScript>();
			// Leaving range only triggers JeDisparais when this object is the player's current
			// target.
			if(P.Cible == this.gameObject)
			{ 
				JeDisparais();
			}
		}
	}
	
	private void VerifierSlap()
	{
			P2DynamicPlayerScript P = Player.GetComponent<P2DynamicPlayerScript>();
			if(P.GetAttitude() == "douleur")
			{
				Tuto.animation.Play("BulleDisparait");
				Destroy(this.gameObject);
			}
		
	}
	
	void Update ()
	{
		if(!TutoOn)
		{
			// cptNouveauRepere starts at 0, so the range check runs from the first frame.
			if(cptNouveauRepere <= 0)
			{
				VerifierReperer();	
			}
			else
			{
				cptNouveauRepere -= Time.deltaTime;
			}
		}
		else
		{
			VerifierSlap();
		}
	}
}
