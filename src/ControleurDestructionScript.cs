/*
 * Counts hits on a group of blue and red destructible mobs and destroys a whole colour group when
 * the sequence completes. Ajouter is called for each hit with the mob's colour and whether it is
 * paired. The first hit sets CouleurEnCours and either destroys that colour at once (unpaired) or
 * starts the count.
 */
using UnityEngine;

public class ControleurDestructionScript : MonoBehaviour {
  public enum Couleur {bleu, rouge}
  public GameObject[] MobsBleu; 
  public GameObject[] MobsRouge; 
  public Couleur CouleurEnCours; 
  public float TimeToKill = 3.0f; 
  public int cptMobs; 

  /// <summary>
  /// With two paired blue mobs, the first hit sets the count to 1 and the second makes it 2, which
  /// is at least 2 and destroys the blues; a red hit in between resets the count and reactivates
  /// every mob.
  /// </summary>
  public void Ajouter(bool _c, bool _isPaire) {
    Couleur couleur = Couleur.bleu; 
  
    if(_c == true)
      couleur = Couleur.rouge;
    
    if(cptMobs > 0) {
      if (couleur == CouleurEnCours) {
        cptMobs++; 
        if(CouleurEnCours == Couleur.bleu && cptMobs >= MobsBleu.Length ) {
          print("destruction 1"); 
          Destruction(Couleur.bleu); 
        }
        if(CouleurEnCours == Couleur.rouge && cptMobs >= MobsRouge.Length ){
          print ("destruction 2"); 
          Destruction(Couleur.rouge); 
        }
      } else {
        cptMobs = 0; 
        Annuler(); 
      } 
    } else {
      CouleurEnCours = couleur;     
      if(_isPaire == false) {
        if(_c == true) {
          print ("destruction 3"); 
          Destruction(Couleur.rouge); 
        } else {
          print ("destruction 4"); 
          Destruction(Couleur.bleu); 
        }
      } else {
        cptMobs++; 
      }
    }   
  }
  /// <summary>
  /// Calls Reactiver on both groups so every hit mob resumes its behaviour.
  /// </summary>
  private void Annuler() {
    foreach (GameObject g in MobsBleu) {
      DestructibleScript mob = g.GetComponent<DestructibleScript>(); 
      mob.Reactiver(); 
    }
    foreach (GameObject g in MobsRouge) {
      DestructibleScript mob = g.GetComponent<DestructibleScript>(); 
      mob.Reactiver(); 
    }
  }
  
  private void Destruction(Couleur _c) {
    // The sequence is over: the next hit starts a new one.
    cptMobs = 0; 
    switch (_c) {
      case Couleur.bleu:
        foreach (GameObject g in MobsBleu) {
          DestructibleScript mob = g.GetComponent<DestructibleScript>(); 
          mob.Destruction(); 
        }
        break; 
      case Couleur.rouge: 
        foreach (GameObject p in MobsRouge) {
          DestructibleScript mob = p.GetComponent<DestructibleScript>(); 
          mob.Destruction(); 
        }
        break; 
    }
  }
}
