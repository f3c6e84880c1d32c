using UnityEngine;

/// <summary>
/// Makes a sleeping creature that wakes when the player moves faster than VelocityMax. The big eye
/// opens at once, and the small eye follows TimeBeforePetit seconds later. Everything closes again
/// when the player starts to cry. The eye offsets are written to the assigned materials themselves,
/// so every renderer that shares those materials changes too.
/// </summary>
public class BestioleDormeurForcerLent : MonoBehaviour {
public Material OeilGrand;
public Material OeilPetit;
GameObject Player;
bool hasBeenSeen =false;
bool compteur = false;
float cpt=0;
public float VelocityMax=10f;
public float TimeBeforePetit=1f;

	void Awake () {
		Player = GameObject.FindGameObjectWithTag("Player");
	}	
/// <summary>
/// This resets the timer and flags but leaves the eye texture offsets as they are; only Reset puts
/// them back to 0.5.
/// </summary>
void OnEnable () {
		
		cpt=TimeBeforePetit;
		compteur = false;
		hasBeenSeen = false;
	}	
	
	void Update () {
		
		if (!hasBeenSeen) {
			Detecter ();
		}
		else {
			// Example: with TimeBeforePetit 1, the small eye opens about one second after
			// detection. After that, the else branch runs again on every frame until Reset.
			if (cpt > 0 && compteur) {
				cpt -= Time.deltaTime;
			}
			else {
				print ("0f 0f");
				OeilPetit.mainTextureOffset = new Vector2 (0f, 0f);
				compteur = false;
			}
				VerifierPourFermer ();
		}
	}
	
	void VerifierPourFermer(){
		PlayerScript script = Player.GetComponent<PlayerScript>();
		if(script.State==PlayerScript.eState.Pleurer){
			Reset();
		}
	}
		
		void Detecter () {
			
			PlayerScript script = Player.GetComponent<PlayerScript>();
			// The creature can only be woken while the player is not fleeing, crying or already
			// noticed.
			if(script.State!=PlayerScript.eState.Fuir && script.State!=PlayerScript.eState.Pleurer && script.State!=PlayerScript.eState.Remarquer){
				float velocity = script.GetVelocity();
				if(Mathf.Abs(velocity)>VelocityMax){
					OuvrirYeux();
				}
			}
		}
		
	void OuvrirYeux () {
PlayerScript script = Player.GetComponent<PlayerScript>();
		script.SetState(PlayerScript.eState.Remarquer);
	
		hasBeenSeen=true;
		OeilGrand.mainTextureOffset = new Vector2 (0f, 0f);
		
		compteur=true;
	}
	
	public void Reset () {
		hasBeenSeen=false;
	cpt=TimeBeforePetit;
		compteur=false;
		OeilGrand.mainTextureOffset = new Vector2 (0.5f, 0.5f);
		OeilPetit.mainTextureOffset = new Vector2 (0.5f, 0.5f);
	}
	
	public void SetHasBeenSeen(bool _s)
	{
		hasBeenSeen=_s;
	}
	
}
