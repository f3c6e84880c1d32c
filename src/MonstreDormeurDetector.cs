/*
 * Enables the BestioleDormeurForcerLent component on this object while the player is inside the
 * trigger, and disables it and calls its Reset when the player leaves; the editor shows the
 * trigger volume as a tinted box.
 */
using UnityEngine;

public class MonstreDormeurDetector : MonoBehaviour {

  void OnTriggerEnter(Collider other) {
    if(other.tag == "Player") {
      BestioleDormeurForcerLent BDFL = GetComponent<BestioleDormeurForcerLent>(); 
      BDFL.enabled = true; 
    }
  }
  
  void OnTriggerExit(Collider other) {
    if(other.tag == "Player") {
      BestioleDormeurForcerLent BDFL = GetComponent<BestioleDormeurForcerLent>(); 
      BDFL.enabled = false; 
      BDFL.Reset(); 
    }
  }
  
  void OnDrawGizmos() {
    Gizmos.color = new Color(1, 0, 0.5f, 0.25f);
    Gizmos.DrawCube(transform.position, transform.localScale);
    Gizmos.color = new Color(1, 0, 0.5f, 1);
    Gizmos.DrawWireCube(transform.position, transform.localScale);
  }
}
