/*
 * Drives a creature that walks toward the object tagged Player, jumps at it when close, clings to
 * it on contact and reacts to the object tagged Fee. Each frame Update first tests whether the fee
 * is within DistanceStrikeFee on both axes. It then either pins the creature to the player while
 * locked, or runs Analyse, which picks walking or jumping, checks mid-jump for a strike, steps the
 * sprite animation and applies gravity.
 */
using UnityEngine;
using System.Collections;

public class BestioleScript : MonoBehaviour {
  public bool Resistant;
  public bool DestroyOnSlap = true; 
  public float speed = 5.0f;
  public float gravity = 20.0f;
  public float DistanceMinToJump = 2.0f;
  public float DistanceMinToStrike = 1.0f;
  public float DistanceStrikeFee = 1.0f;
  public float JumpSpeed = 5.0f;
  private Vector3 moveDirection = Vector3.zero;
  /// <summary>
  /// Sprite sheet offsets indexed by ListEtat row (0 walking, 1 attacking) and frame 0 to 7; the X
  /// and Y entries at the same index form one offset.
  /// </summary>
  private float[,] AnimBestioleX = { { 0, 0.25f,0.5f,0.75f, 0, 0.25f,0.5f,0.75f }, 
        { 0, 0, 0, 0, 0, 0, 0, 0 } };
  private float[,] AnimBestioleY = { { 0.5f, 0.5f, 0.5f, 0.5f, 0.75f,0.75f, 0.75f, 0.75f }, 
        { 0.25f, 0.25f,0.25f,0.25f, 0.25f, 0.25f, 0.25f, 0.25f } };
  private Hashtable ListEtat = new Hashtable();  
  private string Attitude = "attaquer";
  private GameObject Cible;
  private GameObject Fee;
  public GameObject ParticulesExplose;
  public GameObject ParticulesFeePropulse;
  public GameObject ParticulesSonMort;
  public GameObject ParticulesSonMPropulse;
  public GameObject ParticulesSonDouleure;
  public GameObject ParticulesMonstreAttaque;
  private bool locked; 
  private bool isAttaque;
  /// <summary>
  /// Player position minus own position at the moment of latching; Update keeps the creature at
  /// player minus this.
  /// </summary>
  private Vector3 Offset; 
  private GameObject MobAsParticule; 
  public int weight = 1;
  private int NumAnimation;
  private float cptTime;

  void Awake() {
    Cible = GameObject.FindWithTag("Player"); 
    Fee = GameObject.FindWithTag("Fee");
    ListEtat.Add("marcher", 0); 
    ListEtat.Add("attaquer", 1); 
    this.enabled = true; 
  }

  /// <summary>
  /// Update runs only while a camera sees this object.
  /// </summary>
  void OnBecameVisible() {
    this.enabled = true; 
  }
  
  void OnBecameInvisible() {
    this.enabled = false; 
  }
  
  public void Destruction() {
    Destroy(MobAsParticule); 
    Instantiate(ParticulesExplose, this.transform.position, this.transform.rotation); 
    Instantiate(ParticulesSonMort, this.transform.position, this.transform.rotation); 
    Destroy(this.gameObject);     
  }
  
  /// <summary>
  /// Mirrors the texture toward the player (way +1 gives x scale -0.25); Mathf.Sign gives +1 when
  /// the x positions are equal.
  /// </summary>
  private void GoToCible() {
    Attitude = "marcher"; 
    float way = Mathf.Sign(Cible.transform.position.x - this.transform.position.x);
    MeshRenderer aRenderer = this.GetComponentInChildren<MeshRenderer>(); 
    aRenderer.material.SetTextureScale ("_MainTex", new Vector2(-0.25f * way, 0.25f)); 
    moveDirection.x = way * speed;     
  }
  
  /// <summary>
  /// Jumps only from the ground; isAttaque then sends later frames to DistanceStrike until landing
  /// or a strike.
  /// </summary>
  private void AttaquerCible() {
    CharacterController controller = GetComponent<CharacterController>  (); 
    if(controller.isGrounded) {
      isAttaque = true; 
      Attitude = "attaquer"; 
      float way = Mathf.Sign(Cible.transform.position.x - this.transform.position.x);
      MeshRenderer aRenderer = this.GetComponentInChildren<MeshRenderer>(); 
      aRenderer.material.SetTextureScale ("_MainTex", new Vector2(-0.25f * way, 0.25f)); 
      Sauter(way); 
    }
  }
  
  /// <summary>
  /// Moves forward at twice the walking speed, with upward speed JumpSpeed plus 0 to 2 so jump
  /// heights vary.
  /// </summary>
  private void Sauter(float _mouvement) {
    float random = Random.Range(0, 2.0f); 
    moveDirection.x = _mouvement * speed * 2; 
    moveDirection.y = JumpSpeed + random; 
  }
  
  /// <summary>
  /// Releases a latched player, restores the sprite and jumps away from the player; a Resistant
  /// creature pushes the fee off instead.
  /// </summary>
  private void Slap() {
    if(!Resistant) {
      if(locked) {
        locked = false; 
        P2DynamicPlayerScript phil = Cible.GetComponent<P2DynamicPlayerScript>(); 
        phil.BestioleDecollee(weight); 
        Destroy(MobAsParticule); 
        this.GetComponentInChildren<Renderer>().enabled = true; 
      }
      if(DestroyOnSlap) {
        Destruction(); 
      }
      Instantiate(ParticulesSonDouleure, this.transform.position, this.transform.rotation); 
      Instantiate(ParticulesFeePropulse, Fee.transform.position, Fee.transform.rotation); 
      isAttaque = false;
      float way = Mathf.Sign(Cible.transform.position.x - this.transform.position.x);
      Sauter(-way); 
    } else {
      PropulserFee(); 
    }
  }
  
  private void PropulserFee() {
    P2DynamicFeeScript Edy = Fee.GetComponent<P2DynamicFeeScript>(); 
    Edy.SetHurt(true); 
    Edy.SetCurrentDirection(); 
    Edy.SetCompteurHurt(); 
    Edy.JeDisparais();             
    Instantiate(ParticulesSonMPropulse, this.transform.position, this.transform.rotation); 
    Instantiate(ParticulesFeePropulse, Fee.transform.position, Fee.transform.rotation);    
  }
  
  /// <summary>
  /// Checked in priority order while the fee is near: a super fee kills a non-resistant creature,
  /// releasing the player first; a force at MaxForce or more slaps it; otherwise the fee is pushed
  /// back unless it is already hurt.
  /// </summary>
  private void VerifierPourSouffrir() {
    P2DynamicFeeScript Edy = Fee.GetComponent<P2DynamicFeeScript>();     
    if(Edy.SuperFee && !Resistant) { 
      if(locked) Cible.GetComponent<P2DynamicPlayerScript>().BestioleDecollee(weight); 
      Destruction(); 
    } else if (Edy.GetMagnitude() >= Edy.MaxForce) {
      Slap(); 
    } else if (! Edy.GetHurt()) {
      PropulserFee();      
    }
  }
  
  /// <summary>
  /// Gravity accumulates: at 20 with 0.02 s frames, the y speed drops by 0.4 per frame.
  /// </summary>
  public void LetMove() {
    CharacterController controller = GetComponent<CharacterController>();     
    moveDirection.y -= gravity * Time.deltaTime;
    controller.Move(moveDirection * Time.deltaTime);
  }
  
  /// <summary>
  /// The frame index updates after the offset, so it shows on the next frame: at cptTime 13.7, 13 %
  /// 8 = 5 gives the walking offset (0.25, 0.75).
  /// </summary>
  private void PlayAnimation() {
    MeshRenderer aRenderer = this.GetComponentInChildren<MeshRenderer>(); 
    aRenderer.material.SetTextureOffset ("_MainTex", new Vector2(AnimBestioleX[(int)ListEtat[Attitude], 	
          NumAnimation], AnimBestioleY[(int)ListEtat[Attitude], NumAnimation])); 
    cptTime += Time.deltaTime * 10; 
    NumAnimation = (int)cptTime % 8; 
  }
  
  private void Analyse() {
    if(! isAttaque) {
      Comportement(); 
    } else {
      DistanceStrike();
    }
    PlayAnimation(); 
    LetMove(); 
  }
  
  /// <summary>
  /// Walks while the x gap exceeds DistanceMinToJump: with 2 and the player at x 10, a creature at
  /// 7 walks and one at 8.5 jumps.
  /// </summary>
  private void Comportement() {
    if(Cible.transform.position.x < this.transform.position.x - DistanceMinToJump || 
      Cible.transform.position.x > this.transform.position.x + DistanceMinToJump) {
      GoToCible();       
    } else {
      AttaquerCible(); 
    }
  }
  
  private void VerifierSol() {
    CharacterController controller = GetComponent<CharacterController>  (); 
    if(controller.isGrounded) {
      isAttaque = false; 
    }     
  }
  
  /// <summary>
  /// Latches within DistanceMinToStrike: records Offset, reports its weight to the player, hides
  /// its renderer and shows a particle object 5 units lower on z; otherwise landing ends the
  /// attack.
  /// </summary>
  private void DistanceStrike() {
    float distance = Vector3.Distance(Cible.transform.position, this.transform.position); 
    if(distance <= DistanceMinToStrike) {
      locked = true; 
      Offset = Cible.transform. position - this.transform. position; 
      P2DynamicPlayerScript phil =  Cible.GetComponent<P2DynamicPlayerScript>(); 
      phil.BestioleCollee(weight);      
      Vector3 position = new Vector3(this.transform.position.x, 
        this.transform.position.y, this.transform.position.z - 5); 
      MobAsParticule = Instantiate(ParticulesMonstreAttaque, 
        position, this.transform.rotation) as GameObject; 
      Renderer aRenderer = this.GetComponentInChildren<Renderer>(); 
      aRenderer.enabled = false; 
    } else {
      VerifierSol(); 
    }
  }
  
  void Update() {
    Vector2 FeeDistance = new Vector2(Mathf.Abs(Fee.transform.position.x - this.transform.position.x), 
      Mathf.Abs(Fee.transform.position.y - this.transform.position.y)); 
    if(FeeDistance.x < DistanceStrikeFee && FeeDistance.y < 
        DistanceStrikeFee) {
      VerifierPourSouffrir();
    }
    if(! locked) {
      Analyse(); 
    } else {
      this.transform.position = Cible.transform.position - Offset;       
    }
  }  
}
