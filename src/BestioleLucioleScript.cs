using UnityEngine;

/// <summary>
/// Makes the Lumiere transform follow the mouse in world space, logging its previous position each
/// frame.
/// </summary>
public class BestioleLucioleScript : MonoBehaviour {

public Transform Lumiere;

	void Update () {
	print(Lumiere.position);
		Lumiere.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	
	}
}
