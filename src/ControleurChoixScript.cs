/*
 * A choice point that, when the player is near and facing it, uses the player's head angle to pick
 * one of up to three linked objects and enables that object's SousControleurScript. It starts
 * disabled and is enabled on becoming visible unless DesactivateAfterUse is set. Each Update
 * requires a matching orientation, or a centred one, and no player control, unless
 * ignoreIsControled is set. Verificateur then either refreshes isOperating by distance or reads
 * the head angle, and isActing blocks repeats until the player leaves the range.
 */
using UnityEngine;

public class ControleurChoixScript : MonoBehaviour {
  public enum eOrientation {Gauche, Droite, Centre}
  public eOrientation Orientation = eOrientation.Droite;
  public float DistanceMinimum = 5.0f;
  public GameObject RelationHaut; 
  public GameObject RelationDroit; 
  public GameObject RelationBas; 
  public GameObject ProchainControleurChoix;
  public bool DesactivateAfterUse; 
  public bool UseOneTime; 
  public bool ignoreIsControled; 
  private GameObject Player;
  public bool isOperating;
  public bool isActing;
  /// <summary>
  /// Orientation as a number compared with the player's orientation: Gauche 1, Droite -1, Centre 0.
  /// </summary>
  private float FloatOrientation; 
  private bool isControled; 
  
  void Awake() {
    if(Orientation == eOrientation.Gauche) {
      FloatOrientation = 1; 
    }
    if(Orientation == eOrientation.Droite) {
      FloatOrientation = -1; 
    }
    if(Orientation == eOrientation.Centre) {
      FloatOrientation = 0; 
    }
    this.enabled = false; 
    Player = GameObject.FindWithTag("Player"); 
  }
  
  /// <summary>
  /// Editor view: an orange range sphere that turns red while operating, blue lines for facing, and
  /// green lines to each linked object.
  /// </summary>
  void OnDrawGizmos() {
    Gizmos.DrawIcon(transform.position, "controle.png");
    Gizmos.color = new Color(255, 127, 0, 255);
    if(isOperating) {
      Gizmos.color = new Color(255, 0, 0, 255); 
    }
    Gizmos.DrawWireSphere(transform.position, DistanceMinimum); 
    if(Orientation == eOrientation.Droite) {
      Gizmos.color = new Color(0, 127, 255, 255);
      Gizmos.DrawLine(transform.position, new Vector3(transform.position.x + 3, transform.position.y, transform.position.z)); 
    }
    if(Orientation == eOrientation.Gauche) {
      Gizmos.color = new Color(0, 127, 255, 255);
      Gizmos.DrawLine(transform.position, new Vector3(transform.position.x - 3, transform.position.y, transform.position.z)); 
    }
    if(Orientation == eOrientation.Centre) {
      Gizmos.color = new Color(0, 127, 255, 255);
      Gizmos.DrawLine(transform.position, new Vector3(transform.position.x - 3, transform.position.y, transform.position.z));      
      Gizmos.DrawLine(transform.position, new Vector3(transform.position.x + 3, transform.position.y, transform.position.z)); 
    }
    Gizmos.color = new Color(0, 128, 0, 255);
    if(RelationHaut) {
      Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), RelationHaut.transform.position); 
    }
    if(RelationDroit) {
      Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y, transform.position.z), RelationDroit.transform.position); 
    }
    if(RelationBas) {
      Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y - 1, transform.position.z), RelationBas.transform.position); 
    }    
  }
  
  void OnBecameVisible() {
    if(!DesactivateAfterUse) {
      this.enabled = true; 
    }
  }
  
  /// <summary>
  /// Leaving the screen also drops isOperating, so the next visit re-checks distance first.
  /// </summary>
  void OnBecameInvisible() {
    this.enabled = false;
    isOperating = false;
  }
  
  private void Commande() {
    P2DynamicPlayerScript PlayerScript = Player.GetComponent<P2DynamicPlayerScript>(); 
    if(RelationHaut && PlayerScript.GetAngleTete() == "haut") {
      DoAction(RelationHaut); 
    }
    if(RelationDroit && PlayerScript.GetAngleTete() == "droit") {
      DoAction(RelationDroit); 
    }
    if(RelationBas && PlayerScript.GetAngleTete() == "bas") {
      DoAction(RelationBas); 
    }    
  }
  
  private void ActiverProchainControleur() {
    ControleurChoixScript ControleurScript = ProchainControleurChoix.GetComponent<ControleurChoixScript>(); 
    ControleurScript.enabled = true; 
  }
  
  private void Desactiver() {
    this.enabled = false; 
  }
  
  /// <summary>
  /// Enables the next controller first, so it is ready even if this object is destroyed at the end;
  /// the chosen object receives this controller's orientation.
  /// </summary>
  private void DoAction(GameObject _g) { 
    if(ProchainControleurChoix) {
      ActiverProchainControleur(); 
    }
    SousControleurScript scriptAction = _g.GetComponent<SousControleurScript>(); 
    scriptAction.enabled = true; 
    scriptAction.SetPlayerOrientation(FloatOrientation); 
    isActing = true; 
    isOperating = false;
    if(DesactivateAfterUse) {
      Desactiver(); 
    }
    if(UseOneTime) {
      Destroy(this.gameObject); 
    }
  }
  
  /// <summary>
  /// Box test on each axis: with DistanceMinimum 5, a player 4 across and 6 up is out of range,
  /// which also clears isActing.
  /// </summary>
  private void Distance() {
    Vector2 distanceVec = new Vector2(Mathf.Abs(transform.position.x - Player.transform.position.x), 
      Mathf.Abs(transform.position.y - Player.transform.position.y)); 
    if(distanceVec.x <= DistanceMinimum && distanceVec.y <= DistanceMinimum) {
     isOperating = true; 
    } else {
     isOperating = false; 
     isActing = false; 
    }
  }
  
  private void Verificateur() {
    if(isOperating && !isActing) {
      Commande(); 
    } else {
      Distance(); 
    }
  }
  
  /// <summary>
  /// Centre (0) needs only that the player is not under control; ignoreIsControled skips both
  /// checks.
  /// </summary>
  void Update() {
  
    P2DynamicPlayerScript PlayerScript = Player.GetComponent<P2DynamicPlayerScript>(); 
    isControled = PlayerScript.GetControle(); 
    bool PlayerFace = FloatOrientation == PlayerScript.GetOrientation()  && !isControled; 
    bool Centre = FloatOrientation == 0 && !isControled;   
    
    if(PlayerFace || Centre || ignoreIsControled)  {
      Verificateur();
    }
    
  }
}
