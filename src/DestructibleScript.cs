/*
 * A mob that the fee can hit only while the fee is in super mode. Without a Controleur the hit
 * destroys it at once. With one, the hit is reported with its colour and pairing, and the mob
 * switches to the fear animation. It then waits for the controller to destroy it or call
 * Reactiver, which clears Hurt and restores its behaviour and normal animation.
 */
using UnityEngine;

public class DestructibleScript : MonoBehaviour {
  public enum Couleur {bleu, rouge}
  

  public bool SimplyDestroy; 
  public Couleur CouleurMob = Couleur.bleu; 
  public float Portee = 1.0f; 
  public GameObject Controleur; 
  public bool DesactiverComportementOnTouch = true; 
  public GameObject ExplosionNuages; 
  public bool IsPaire; 
  private bool Hurt; 
  /// <summary>
  /// Colour as the bool that Ajouter expects: false for blue, true for red.
  /// </summary>
  private bool ActualColor; 
  public AnimationClip AnimSpeed; 
  public AnimationClip AnimSpeedFear;

  void Start() {
    if(CouleurMob == Couleur.bleu) {
      ActualColor = false; 
    }
    if(CouleurMob == Couleur.rouge) {
      ActualColor = true; 
    }
  }
  
  public void Reactiver() {
    Hurt = false; 
    ComportementScript comportement = GetComponent<ComportementScript> ();   
    comportement.Activation(true);
    animation.Stop (); 
    animation.clip = AnimSpeed;
    animation.Play (); 
  }
  void OnTriggerEnter(Collider other) {    
    if(other.tag == "Fee" && !Hurt) {
      VerifierPourFrapper(other.gameObject); 
    }
  }
  
  void VerifierPourFrapper(GameObject Fee) {
    P2DynamicFeeScript FeeScript = Fee.GetComponent<P2DynamicFeeScript>(); 
    
    if(FeeScript.SuperFee) {
      Hurt = true; 
      if(DesactiverComportementOnTouch) {
        DesactiverComportement();
      }
      if(Controleur) {
        ControleurDestructionScript ControleurScript = Controleur.GetComponent<ControleurDestructionScript>(); 
        ControleurScript.Ajouter(ActualColor, IsPaire); 
        animation.Stop (); 
        animation.clip = AnimSpeedFear;
        animation.Play (); 
      } else {
        Destruction(); 
      }
    }
  }
  
  /// <summary>
  /// Spawns the cloud effect, then destroys the object, or only deactivates it when SimplyDestroy
  /// is off.
  /// </summary>
  public void Destruction() {
    Instantiate(ExplosionNuages, transform.position, Quaternion.identity); 
    if(SimplyDestroy)
      Destroy(this.gameObject); 
    else 
      gameObject.active = false; 
  }
  
  private void DesactiverComportement() {
    ComportementScript comportement = GetComponent<ComportementScript> ();   
    comportement.Activation(false); 
  }
}
