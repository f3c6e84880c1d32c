using UnityEngine;

/// <summary>
/// Empty behaviour used by ComportementScript to pick the MillePattes type.
/// </summary>
public class MillePatteScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
  
  }
	
	// Update is called once per frame
	void Update () {
  
	}
}
