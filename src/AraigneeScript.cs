using UnityEngine;

/// <summary>
/// Makes an enemy that stuns the player once he comes within DistanceToBlow. If the player is
/// already stunned and not invincible, it makes him lose. Independently, its colour pulses: every
/// channel brightens for TimeToChangeColor seconds, then darkens for the same time.
/// </summary>
public class AraigneeScript : MonoBehaviour {
	public float DistanceToBlow=2f;
	GameObject Player;
	public float ColorSpeed=0.5f;
	
	float CPTChangeColor=0;
	public float TimeToChangeColor=2;
	public bool OrientationColor=true;
	
	void Awake () {
		Player = GameObject.FindGameObjectWithTag("Player");
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		float DistanceBetween = Vector3.Distance(transform.position,Player.transform.position);
		// This runs every frame while the player is in range, so the first frame stuns him and any
		// later frame in range can make him lose.
		if(DistanceBetween<=DistanceToBlow){
			DetectPlayer();
		}
		
		// Example: with ColorSpeed 0.5 and TimeToChangeColor 2, each channel rises by about 1.0
		// over two seconds, then falls by about as much; alpha is held at 1.
		if (OrientationColor) {
			renderer.material.color = new Color(renderer.material.color.r + Time.deltaTime*ColorSpeed,renderer.material.color.g + Time.deltaTime*ColorSpeed,renderer.material.color.b + Time.deltaTime*ColorSpeed, 1); 
			CPTChangeColor+=Time.deltaTime;
			if(CPTChangeColor>=TimeToChangeColor){
				OrientationColor = false;
				CPTChangeColor = 0;}
		}	
		else{
			renderer.material.color = new Color(renderer.material.color.r - Time.deltaTime*ColorSpeed,renderer.material.color.g - Time.deltaTime*ColorSpeed,renderer.material.color.b - Time.deltaTime*ColorSpeed, 1); 
			CPTChangeColor+=Time.deltaTime;
			if(CPTChangeColor>=TimeToChangeColor){
				OrientationColor = true;
				CPTChangeColor = 0;}}
	}
	
	/// <summary>
	/// Works by the player's current state: any state other than Assommer is replaced by Assommer,
	/// and an already stunned player loses unless FSMAssommer reports him invincible.
	/// </summary>
	void DetectPlayer()
	{
	PlayerScript script = Player.GetComponent<PlayerScript>();
		if(script.State!=PlayerScript.eState.Assommer){
			script.SetState(PlayerScript.eState.Assommer);
		}
		else{
			FSMAssommer FSM = Player.GetComponent<FSMAssommer>();
			if(!FSM.GetInvincible()){
				script.Perdre();
			}
		}
	}
		
	
	void OnDrawGizmos(){
       
         Gizmos.color = Color.red;
         if(Player){
             Gizmos.DrawLine(transform.position, Player.transform.position);
         }
     }
}
