/*
 * Makes the player jump with a fixed force of 15 once it comes within DistanceMinimum
 * horizontally, but only while isActive is set; firing clears isActive, so it happens once. The
 * editor icon depends on Action.
 */
using UnityEngine;

public class GizmoSauterScript : MonoBehaviour {
  public enum eAction {NeRienFaire, Sauter, Ramper, Grimper} 
  public eAction Action = eAction.NeRienFaire;
  public float jumpSpeed = 15.0f; 
  public float PlayerSpeed = 4.0f; 
  public int PlayerOrientation = 1;
  public float DistanceMinimum = 1.0f; 
  private GameObject Player;
  private bool isActive;
  
  void Awake() {
    Player = GameObject.FindWithTag("Player");
  }
  void OnDrawGizmos() {
    if(Action == eAction.Sauter) {
      Gizmos.DrawIcon(transform.position, "jump.psd");
    }
    if(Action == eAction.Ramper) {
      Gizmos.DrawIcon(transform.position, "ramper.psd");
    }
  }
  
  private void BeActive() {
    isActive = true; 
  }
  
  private void Commande() {       
    float Force = 15;
    P2DynamicPlayerScript PlayerScript = Player.GetComponent<P2DynamicPlayerScript>(); 
    PlayerScript.Jump(Force); 
  }
  
  void Update() {
    if(isActive) {
      Distance(); 
    }
  }
  
  /// <summary>
  /// Only the x gap counts: with DistanceMinimum 1, a player 0.8 away on x jumps whatever its
  /// height.
  /// </summary>
  private void Distance() {
    float distanceVec;
    distanceVec = Mathf.Abs(transform.position.x - Player.transform.position.x); 
    if(distanceVec <= DistanceMinimum ) {
      Commande();       
      isActive = false; 
    } 
  }
}
