using UnityEngine;

/// <summary>
/// Frightens the player while he stays inside this trigger zone. Fear starts when DangerEverywhere
/// is set, or when the player's head angle differs from the required one. Starting fear makes the
/// player flee, switches on the crows and particles, and sets isActing so the zone does not fire
/// again. Update then counts down MinTimeToRun. Once the time is up and the player has left the
/// zone, Chialer ends the fear and lets him cry.
/// </summary>
public class P2ZoneDangerScript : MonoBehaviour
{

		public enum eAngleTete
		{
				haut,
				droit,
				bas
		}
		;

		public eAngleTete AngleTeteObligatoire = eAngleTete.bas;
		string AngleTete;
		public float MinTimeToRun;
		public float speed = 5;
		public bool DangerEverywhere;
		public bool PlayObjects;
		public GameObject[] ObjectToActive;
		public ParticleEmitter[] ParticulesToActive;

		public bool CanStopFear;
		public bool AutoDestroyAfterFear;

		public bool isActing;

		GameObject Player;

		public float CPTMinTimeToRun;

		void Awake ()
		{
				Player = GameObject.FindWithTag ("Player");
				// The enum is turned into a string because P2DynamicPlayerScript.AngleTete is
				// compared as a string.
				if (AngleTeteObligatoire == eAngleTete.haut) {
						AngleTete = "haut";
				}
				if (AngleTeteObligatoire == eAngleTete.droit) {
						AngleTete = "droit";
				}
				if (AngleTeteObligatoire == eAngleTete.bas) {
						AngleTete = "bas";
				}
		}



		void OnDrawGizmos ()
		{
				Gizmos.color = new Color (255, 0, 0, 255);
				Gizmos.DrawWireCube (this.transform.position, this.transform.localScale);
		}

		void OnTriggerStay (Collider other)
		{



				if (other.tag == "Player" && !isActing) {
		
						P2DynamicPlayerScript moveScript = other.GetComponent<P2DynamicPlayerScript> ();
						if (DangerEverywhere) {
								CaFoutLesBoules ();
								// This is set after the call, so the first fear uses the
								// configured angle and later ones pass "droit".
								AngleTete = "droit";
						} else if (moveScript.AngleTete != AngleTete) {
								CaFoutLesBoules ();
						}
				}
		
		}

		/// <summary>
		/// Fear always starts with emission 10, which gives the particles a range of 10 to 20.
		/// CanStopFear is cleared here, so only leaving the zone after this point allows the fear
		/// to end.
		/// </summary>
		void CaFoutLesBoules ()
		{
				P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript> ();
				moveScript.NormaliseMoveDirection (speed);
				ChangeGameObject (true, 10);
				moveScript.PrendrePeur (AngleTete, MinTimeToRun);
				moveScript.SetDangerLoin (false);
				isActing = true;
				CanStopFear = false;
				CPTMinTimeToRun = MinTimeToRun;
		}

		void OnTriggerExit (Collider other)
		{
		
				if (other.tag == "Player") {
			
						// This flag only lets the countdown end the fear; it does not end it by
						// itself.
						CanStopFear = true;
				}
		}

		void Chialer ()
		{
				ChangeGameObject (false, 0);
				P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript> ();
				moveScript.SetDangerLoin (true);
				isActing = false;
				CanStopFear = false;
		}

		/// <summary>
		/// This does nothing unless PlayObjects is set. Every entry in ObjectToActive must carry a
		/// CorbeauScript.
		/// </summary>
		void ChangeGameObject (bool _b, int _Emission)
		{

				if (PlayObjects) {
						for (int i = 0; i < ObjectToActive.Length; i++) {
								CorbeauScript script = ObjectToActive [i].GetComponent<CorbeauScript> ();
								script.Activation (_b);
						}

						for (int i = 0; i < ParticulesToActive.Length; i++) {
								ParticulesToActive [i].minEmission = _Emission;
								ParticulesToActive [i].maxEmission = _Emission * 2;
						}
				}

		}

		/// <summary>
		/// An "ignore" state on the player releases the zone without going through Chialer, so the
		/// crows and particles are left as they were.
		/// </summary>
		void VerifierSiJoueurMeurt ()
		{

				P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript> ();
				if (moveScript.Etat == "ignore") {
						moveScript.SetDangerLoin (true);
						isActing = false;
				}	
		
		}

		void Compteur ()
		{
				// Example: with MinTimeToRun 3, if the player is still inside after three seconds,
				// the counter keeps going below zero and the check repeats every frame until he
				// leaves.
				CPTMinTimeToRun -= Time.deltaTime;
				if (CPTMinTimeToRun <= 0) {
						if (CanStopFear) {
								Chialer ();
						}
						// With AutoDestroyAfterFear the zone is removed once the time is up,
						// whether or not the player has left; the fear is ended first, so his
						// flight still ends and the crows and particles stop.
						if (AutoDestroyAfterFear) {
								Chialer ();
								Destroy (gameObject);
						}
				}
		
		}

		void VerifierPourPleurer ()
		{
				P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript> ();
				if (!moveScript.GetCanFuir () && CanStopFear) {
						Chialer ();
			
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (isActing) {

						Compteur ();
				}
		}
}
