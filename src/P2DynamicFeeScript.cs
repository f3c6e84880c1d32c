using UnityEngine;

/// <summary>
/// Fairy of the P2 levels: follows the mouse through OrthoCamera; its move per second is the force
/// that the doors, creatures and ropes compare with MaxForce.
/// </summary>
public class P2DynamicFeeScript : MonoBehaviour {
	
	public Camera OrthoCamera;
	public float speed = 10.0F;
	public float MaxForce = 15.0F;
	public float TimeHurt = 1.0F;
	public bool SuperFee;
	public bool PouvoirPlante;
	public bool CanMove = true;
	public bool Invisible;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 CurrentDirection = Vector3.zero;
	private bool Hurt;
	private float CompteurHurt;
	private bool ForceDirection;
	private float TailleVoulue = 1;
	private float VitesseTaille;
	
	//Deplacement :
	
	void Suivre () {
		// Moves toward the mouse at speed times the distance per second, so it slows as it gets
		// close; z is kept.
		Vector3 worldMousePosition = OrthoCamera.ScreenToWorldPoint(Input.mousePosition);
		moveDirection = new Vector3(worldMousePosition.x - transform.position.x, worldMousePosition.y - transform.position.y, 0);
		moveDirection *= speed;
	}
	
	void Deriver () {
		// While hurt it drifts along the direction it had when hurt, until the time runs out.
		moveDirection = CurrentDirection;
		CompteurHurt -= Time.deltaTime;
		if(CompteurHurt <= 0){
			Hurt = false;
		}
	}
	
	public float GetMagnitude () {
		return moveDirection.magnitude;
	}
	
	public float GetMoveDirectionX () {
		return moveDirection.x;
	}
	
	public void SetMoveDirection (Vector3 _d) {
		moveDirection = _d;
	}
	
	public void SetForceDirection (bool _f) {
		ForceDirection = _f;
	}
	
	//Blessure :
	
	public void SetHurt (bool _h) {
		Hurt = _h;
	}
	
	public bool GetHurt () {
		return Hurt;
	}
	
	public void SetCurrentDirection () {
		CurrentDirection = moveDirection;
	}
	
	public void SetCompteurHurt () {
		CompteurHurt = TimeHurt;
	}
	
	public void SetCompteurHurt (float _t) {
		CompteurHurt = _t;
	}
	
	/// <summary>
	/// As for the points of interest: the hero loses sight of the fairy unless under control.
	/// </summary>
	public void JeDisparais () {
		P2DynamicPlayerScript P = GameObject.FindWithTag("Player").GetComponent<P2DynamicPlayerScript>();
		if(!P.GetControle()){
			P.PerdreDeVue();
		}
	}
	
	//Pouvoirs :
	
	public void SetInvisible (bool _i) {
		Invisible = _i;
	}
	
	public void BecomeSuperFee () {
		SuperFee = true;
	}
	
	public void ChangeSizeGrow (float _taille, float _vitesse) {
		// A speed of 0 changes the size at once.
		TailleVoulue = _taille;
		VitesseTaille = _vitesse;
		if(_vitesse == 0){
			transform.localScale = new Vector3(_taille, _taille, _taille);
		}
	}
	
	void Grandir () {
		// Each axis moves toward the wanted size at VitesseTaille per second.
		Vector3 Taille = transform.localScale;
		float Pas = VitesseTaille * Time.deltaTime;
		transform.localScale = new Vector3(Mathf.MoveTowards(Taille.x, TailleVoulue, Pas), Mathf.MoveTowards(Taille.y, TailleVoulue, Pas), Mathf.MoveTowards(Taille.z, TailleVoulue, Pas));
	}
	
	void Update () {
		renderer.enabled = !Invisible;
		Grandir();
		if(!CanMove){
			moveDirection = Vector3.zero;
			return;
		}
		if(Hurt){
			Deriver();
		}else if(!ForceDirection){
			Suivre();
		}
		transform.position += moveDirection * Time.deltaTime;
	}
}
