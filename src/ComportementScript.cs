/*
 * Detects which behaviour script sits on the same object and lets callers enable or disable it
 * through Activation; Awake checks AraigneeScript and then MillePatteScript, so the latter wins if
 * both are present.
 */
using UnityEngine;

public class ComportementScript : MonoBehaviour {
  public enum eComportement {Araignee, MillePattes, Hiboux, ChauveSouris, Champignon, 
    Fourmis, Rocher, Marcheur, Mouches, PlanteCarnivore, Sauterelle, Devoreur, Loup, 
    Oiseau}
  /// <summary>
  /// Defaults to Araignee when neither script is found.
  /// </summary>
  private eComportement Comportement; 
  
  void Awake() {
    if(GetComponent<AraigneeScript>()) 
      Comportement = eComportement.Araignee; 
    if(GetComponent<MillePatteScript>())
      Comportement = eComportement.MillePattes;     
  }
  
  public void Activation(bool _a) {
     switch(Comportement) {
       case eComportement.Araignee:  
         AraigneeScript araignee = GetComponent<AraigneeScript>(); 
         araignee.enabled = _a;
         break;
       case eComportement.MillePattes:  
        MillePatteScript millepattes = GetComponent<MillePatteScript>(); 
        millepattes.enabled = _a;
        break;
     }
  }
}
