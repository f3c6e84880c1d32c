/*
 * A trigger that, while the player stays inside, opens or closes two sets of eye objects according
 * to the player's head angle, and reopens all of them when the player leaves. Head up closes the
 * upper eyes and opens the lower ones. Straight closes both, and any other angle opens the upper
 * eyes and closes the lower ones.
 */
using UnityEngine;

public class SPOeilCacher : MonoBehaviour {

  public Texture2D Ouvert; 
  public Texture2D Fermer; 
  
  public GameObject[] YeuxHaut; 
  public GameObject[] YeuxBas; 
  
  void OnTriggerStay(Collider other) {
    if(other.tag == "Player") {
      PlayerScript phil = other.GetComponent<PlayerScript>(); 
      if(phil.AngleTete == PlayerScript.eAngleTete.haut) {
        ChangeShape(YeuxHaut, OeilCacherScript.eOuverture.fermer); 
        ChangeShape(YeuxBas, OeilCacherScript.eOuverture.ouvrir); 
      } else if(phil.AngleTete == PlayerScript.eAngleTete.droit) {
        ChangeShape(YeuxHaut, OeilCacherScript.eOuverture.fermer); 
        ChangeShape(YeuxBas, OeilCacherScript.eOuverture.fermer); 
      } else {
        ChangeShape(YeuxHaut, OeilCacherScript.eOuverture.ouvrir); 
        ChangeShape(YeuxBas, OeilCacherScript.eOuverture.fermer); 
      }
    }
  }
  
  void OnTriggerExit(Collider other) {
    if(other.tag == "Player") {
      ChangeShape(YeuxHaut, OeilCacherScript.eOuverture.ouvrir); 
      ChangeShape(YeuxBas, OeilCacherScript.eOuverture.ouvrir); 
    }
  }
  
  /// <summary>
  /// Each object in the array must carry an OeilCacherScript, whose Change sets its texture.
  /// </summary>
  private void ChangeShape(GameObject[] _shape, OeilCacherScript.eOuverture _etat) {
    foreach(GameObject g in _shape) {
      OeilCacherScript Oeil = g.GetComponent<OeilCacherScript>(); 
      Oeil.Change(_etat); 
    }    
  }
  
  void OnDrawGizmos() {
    Gizmos.color = new Color(1, 0, 1, 0.25f);
    Gizmos.DrawCube(transform.position, transform.localScale);
    Gizmos.color = new Color(1, 0, 1, 1);
    Gizmos.DrawWireCube(transform.position, transform.localScale);
  }
}
