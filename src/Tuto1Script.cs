using UnityEngine;

public class Tuto1Script : MonoBehaviour {
	
	public bool Activer;
	public float CPT = 1;
	
	/// <summary>
	/// CPT counts down in seconds; with the default 1 the hint appears about one second after
	/// Activer becomes true.
	/// </summary>
	void Compteur(){
		if (CPT <= 0){
			renderer.enabled = true;
			// Disabling stops Update, so the countdown never restarts.
			enabled = false;
		}else{
			CPT -= Time.deltaTime;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Activer){
			Compteur();
		}
	}
}
