/*
 * Hides the Fee while this help object exists and, if DontIgnore is set, puts the player into the
 * ignore state. A left mouse release restores both, then quits the application or destroys the
 * help.
 */
using UnityEngine;

public class AideScript : MonoBehaviour {
	public bool CloseGame;
	public bool DontIgnore;
	private GameObject Player;
	private GameObject Fee;
	
	void Start () {
		Player = GameObject.FindWithTag("Player");
		Fee = GameObject.FindWithTag("Fee");
		P2DynamicFeeScript Fscript = Fee.GetComponent<P2DynamicFeeScript>();
		P2DynamicPlayerScript Playerscript = Player.GetComponent<P2DynamicPlayerScript>();
		if(DontIgnore){
			Playerscript.NewEtat("ignore");
		}
		Fscript.Invisible = true;
	}
	
	void End () {
		P2DynamicFeeScript Fscript = Fee.GetComponent<P2DynamicFeeScript>();
		P2DynamicPlayerScript Playerscript = Player.GetComponent<P2DynamicPlayerScript>();
		// The player goes back to normal even when Start left the state alone.
		Playerscript.NewEtat("normal");
		Fscript.Invisible = false;
		if(CloseGame){
			Application.Quit();
		} else {
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp(0)){
			End();
		}
	}
}
