/*
 * Swaps the object's main texture between the open and closed images when Change is called with
 * ouvrir or fermer.
 */
using UnityEngine;

public class OeilCacherScript : MonoBehaviour {

  public enum eOuverture {ouvrir, fermer}
  public Texture2D Ouvert; 
  public Texture2D Fermer; 
  
  public void Change(eOuverture _o) {
    switch(_o) {
      case eOuverture.ouvrir: 
        renderer.material.mainTexture = Ouvert; 
        break; 
      case eOuverture.fermer:
        renderer.material.mainTexture = Fermer; 
        break; 
    }
  }
}
