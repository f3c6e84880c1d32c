/*
 * Drives the player with a CharacterController. Each frame it either follows and looks at a
 * target, or flees when in the ignore state; then it applies gravity and the stored move
 * direction. Public methods set risk and fear markers, hand targets to the head's P2TeteScript,
 * and set control and attitude flags, jumps and a creature weight that slows walking. Etat is a
 * plain string: "ignore" and "peur" refuse new targets, and "ignore" switches Update to fleeing.
 */
using UnityEngine;

public class P2DynamicPlayerScript : MonoBehaviour {
	
	public float speed = 5.0F;
	/// <summary>
	/// This holds the sign of the last distance to the target. It is reused as the flee direction
	/// and returned as the orientation.
	/// </summary>
	private float SensMarche = 1;
	public GameObject Exclamation;
	public GameObject ExclamationPeur;
	public GameObject ExclamationRisque;
	public string Etat = "normal";
	public string AngleTete;
	private bool CanFollow;
	private GameObject Tete;
	public GameObject Cible;
	private bool CanFuir;
	private float TempsPeur;
	private GameObject Risque;
	public float gravity = 20.0F;
	private Vector3 moveDirection = Vector3.zero;
	private bool Controle;
	private string Attitude = "static";
	private bool DangerLoin = true;
	/// <summary>
	/// This is the summed weight of attached creatures. The two fields below hold the speed and
	/// attitude to restore when it returns to zero.
	/// </summary>
	private int Poids;
	private float SpeedSansPoids;
	private string AttitudeSansPoids;
	
	void Awake () {
		// All head calls below go through the object found here by name.
		Tete = GameObject.Find("Tete");
	}
	
	//Risque :
	
	public void RemarqueRisque () {
		// Only one risk marker exists at a time. Repeat calls while it exists change nothing,
		// speed included.
		if(Risque == null){
			Risque = Instantiate(ExclamationRisque,new Vector3(transform.position.x + 0.2F,transform.position.y + 2,transform.position.z),transform.rotation) as GameObject;
			speed = 0.5F;
		}
	}
	
	public void AucunRisque () {
		// This needs a marker made by RemarqueRisque. Speed becomes 2, not the value held before
		// the risk.
		Destroy(Risque.gameObject);
		Risque = null;
		speed = 2;
	}

	//Gestion Etats :
	
	public void PrendrePeur(string _angle, float _temps){
		// The target is dropped on both the player and the head. A new one is accepted only after
		// Etat leaves ignore.
		Cible = null;
		Instantiate(ExclamationPeur,new Vector3(transform.position.x - 0.2F,transform.position.y + 2,transform.position.z),transform.rotation);
		P2TeteScript Tscript = Tete.GetComponent<P2TeteScript>();
		Tscript.NewCible(null);
		// Fear lasts _temps seconds, but Fuir only counts it down after isCanFuir sets CanFuir;
		// the head keeps _angle meanwhile.
		TempsPeur = _temps;
		AngleTete = _angle;
		Etat = "ignore";
		CanFollow = false;
	}
	
	public void NewEtat(string _e){
		Etat = _e;
	}
	
	public void SetDangerLoin(bool _d){
		DangerLoin = _d;
	}
	
	public bool GetCanFuir(){
		return CanFuir;
	}
	
	/// <summary>
	/// This straightens the head and arms fleeing; before this call, the ignore state only applies
	/// gravity.
	/// </summary>
	public void isCanFuir () {
		P2TeteScript Tscript = Tete.GetComponent<P2TeteScript>();
		Tscript.ResetRotation();
		CanFuir = true;
	}
	
	//Suivre :
	
	void Attirer (){
		if (CanFollow){
		// A positive value means the target is at lower x. For example, player x=5 and target x=3
		// give 2 and SensMarche 1, and Avancer moves toward -x.
		float Distance = transform.position.x - Cible.transform.position.x;
		SensMarche = Mathf.Sign(Distance);
		  if(Mathf.Abs(Distance) > 3){
			PerdreDeVue();
		  }else{
			Avancer(Distance);
		  }
		}
	}
	
	void Avancer(float _d){
		 CharacterController controller = GetComponent<CharacterController>();
         Vector3 forward = new Vector3(-Mathf.Sign(_d),0,0);
         // The step scales with distance, so the approach slows near the target. At speed 5,
         // distance 2 moves 10 units per second and distance 0.5 moves 2.5.
         forward *= speed * Time.deltaTime * Mathf.Abs(_d);
         controller.Move(forward);
	}
	
	public void Follow() {
		// This only arms following; Attirer still needs a target from NewCible.
		CanFollow = true;
	}
	
	public void PerdreDeVue(){
		Cible = null;
		CanFollow = false;
		P2TeteScript Tscript = Tete.GetComponent<P2TeteScript>();
		Tscript.NewCible(null);
		Tscript.ResetRotation();
	}
	
	void Ignorer () {
		
	}
	
	//Cible
	
	public void NewCible (GameObject _c) {
		// A target already held is kept. A new one is taken only outside ignore and peur, with an
		// exclamation shown above the player.
		if(!Cible && Etat != "ignore" && Etat != "peur"){
			Cible = _c;
			Instantiate(Exclamation,new Vector3(transform.position.x,transform.position.y + 2,transform.position.z),transform.rotation);
			P2TeteScript Tscript = Tete.GetComponent<P2TeteScript>();
			Tscript.NewCible(_c);
		}
	}
	
	void QuelleHauteur () {
		if(Cible){
			float LimiteHaute = 1.5F;
			float LimiteBasse = 0;
			// Above 1.5 up gives haut, between the feet and 1.5 gives droit, below gives bas. A
			// target exactly on a limit keeps the previous value.
			if(Cible.transform.position.y > transform.position.y + LimiteHaute){
				AngleTete = "haut";
			} else if(Cible.transform.position.y < transform.position.y + LimiteHaute && Cible.transform.position.y > transform.position.y - LimiteBasse) {
				AngleTete = "droit";
			} else if(Cible.transform.position.y < transform.position.y - LimiteBasse) {
				AngleTete = "bas";
			}
		}
	}
	
	//Fuir :
	
	void Fuir(){
		if(CanFuir){
			TempsPeur -= Time.deltaTime;
			// Moves along SensMarche, which points away from the last followed target; while the
			// danger is near he flees on past the fear time.
			transform.Translate(new Vector3(SensMarche*speed*Time.deltaTime,0,0));
			// Fleeing ends only when the timer has run out and DangerLoin is true; DangerLoin
			// starts true.
			if(TempsPeur <= 0 && DangerLoin){
				Etat = "normal";
				CanFuir = false;
			}
		}
	}
	
	void Update () {
		if(Etat != "ignore"){
			Comportement();
		}else {
			Fuir();
		}
		// This runs in every state, so gravity always applies.
		LetsMove();
	}
	
	void Comportement(){
		if(Cible){
			Attirer();
			QuelleHauteur();
		}else{
			Ignorer();
		}
	}
	
	//Mouvements :
	
	public void LetsMove(){
		CharacterController controller = GetComponent<CharacterController>();
		// Gravity accumulates into the vertical speed as for the creatures; back on the ground and
		// out of control, the horizontal move ends.
		if(controller.isGrounded && !Controle){
			// Horizontal speed is kept while airborne or under control.
			moveDirection.x = 0;
		}
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
	
	public void Jump(float _force){
		moveDirection.y = _force;
	}
	
	public void NewMoveDirection(float _orientation, float _speed, bool _force){
		// Orientation 1 heads left (-x), as in Avancer.
		if(!_force){
			_speed = speed;
		}
		// Unless _force is set, the player's own speed is used: orientation 1 at speed 5 gives x =
		// -5.
		moveDirection.x = -_orientation * _speed;
	}
	
	public void ResetMoveDirection(){
		// This also clears the vertical speed built up by gravity.
		moveDirection = Vector3.zero;
	}
	
	public void NormaliseMoveDirection(float _speed){
		if(moveDirection.x != 0){
			// Direction is kept and only the magnitude changes; a stopped player stays stopped.
			moveDirection.x = Mathf.Sign(moveDirection.x) * _speed;
		}
	}
	
	public void ChangeSpeed(float _s){
		speed = _s;
	}
	
	public bool GetIsGrounded(){
		return GetComponent<CharacterController>().isGrounded;
	}
	
	public float GetOrientation(){
		return SensMarche;
	}
	
	public string GetAngleTete(){
		return AngleTete;
	}
	
	//Controle et attitude :
	
	public void SetControle(bool _c){
		Controle = _c;
	}
	
	public bool GetControle(){
		return Controle;
	}
	
	public void SetAttitude(string _a){
		Attitude = _a;
	}
	
	public string GetAttitude(){
		return Attitude;
	}
	
	//Bestioles :
	
	public void BestioleCollee(int _poids){
		// The first creature keeps the speed and attitude to give back once none is left.
		if(Poids == 0){
			SpeedSansPoids = speed;
			AttitudeSansPoids = Attitude;
		}
		Poids += _poids;
		// With a saved speed of 5, adding weight 1 gives 5/2 = 2.5, and then adding 2 more gives
		// 5/4 = 1.25.
		speed = SpeedSansPoids / (1 + Poids);
		Attitude = "douleur";
	}
	
	public void BestioleDecollee(int _poids){
		Poids -= _poids;
		// Removing more than was added clamps the weight to zero and restores the saved values.
		if(Poids <= 0){
			Poids = 0;
			speed = SpeedSansPoids;
			Attitude = AttitudeSansPoids;
		}else{
			speed = SpeedSansPoids / (1 + Poids);
		}
	}
	
	//Affichage :
	
	public void SetRenderer(bool _r){
		renderer.enabled = _r;
	}
	
	public void ControleRenderer(string _etat, bool _r){
		// The state is set before visibility changes.
		NewEtat(_etat);
		SetRenderer(_r);
	}
}
