using UnityEngine;

public class P2DynamicNewPlayerScript : MonoBehaviour {
	
	public float speed = 5.0F;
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
	
	void Awake () {
		Tete = GameObject.Find("Tete");
	}
	
	//Risque :
	
	public void RemarqueRisque () {
		// Only one risk marker at a time; repeated calls do not stack markers or lower speed
		// further.
		if(Risque == null){
			Risque = Instantiate(ExclamationRisque,new Vector3(transform.position.x + 0.2F,transform.position.y + 2,transform.position.z),transform.rotation) as GameObject;
			speed = 0.5F;
		}
	}
	
	public void AucunRisque () {
		// Throws if no marker exists, so calls must follow RemarqueRisque.
		Destroy(Risque.gameObject);
		Risque = null;
		// Restores speed to 2, not to the initial 5.
		speed = 2;
	}

	//Gestion Etats :
	
	public void PrendrePeur(){
		Cible = null;
		Instantiate(ExclamationPeur,new Vector3(transform.position.x - 0.2F,transform.position.y + 2,transform.position.z),transform.rotation);
		P2TeteScript Tscript = Tete.GetComponent<P2TeteScript>();
		Tscript.NewCible(null);
		// Fear lasts 2 seconds, but Fuir only counts it down after isCanFuir sets CanFuir.
		TempsPeur = 2;
		Etat = "ignore";
		CanFollow = false;
	}
	
	public void NewEtat(string _e){
		Etat = _e;
	}
	
	public void isCanFuir () {
		P2TeteScript Tscript = Tete.GetComponent<P2TeteScript>();
		Tscript.ResetRotation();
		CanFuir = true;
	}
	
	//Suivre :
	
	void Attirer (){
		if (CanFollow){
		// Positive Distance means the target is to the left; SensMarche keeps that sign for
		// fleeing.
		float Distance = transform.position.x - Cible.transform.position.x;
		SensMarche = Mathf.Sign(Distance);
		  // Beyond 3 units the target is dropped and the head reset.
		  if(Mathf.Abs(Distance) > 3){
			Cible = null;
			CanFollow = false;
			P2TeteScript Tscript = Tete.GetComponent<P2TeteScript>();
			Tscript.NewCible(null);
			Tscript.ResetRotation();
		  }else{
			Avancer(Distance);
		  }
		}
	}
	
	void Avancer(float _d){
		 CharacterController controller = GetComponent<CharacterController>();
         Vector3 forward = new Vector3(-Mathf.Sign(_d),0,0);
         // Step scales with distance, easing in: at distance 2 and speed 5 the hero moves 10 units
         // per second.
         forward *= speed * Time.deltaTime * Mathf.Abs(_d);
         controller.Move(forward);
	}
	
	public void Follow() {
		CanFollow = true;
	}
	
	void Ignorer () {
		
	}
	
	//Cible
	
	public void NewCible (GameObject _c) {
		// Keeps the first target; new ones are refused while one exists or while the state is
		// "ignore" or "peur".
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
			// Moves along SensMarche, which points away from the last followed target.
			transform.Translate(new Vector3(SensMarche*speed*Time.deltaTime,0,0));
			if(TempsPeur <= 0){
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
	}
	
	void Comportement(){
		if(Cible){
			Attirer();
			QuelleHauteur();
		}else{
			Ignorer();
		}
	}
}
