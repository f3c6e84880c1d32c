/*
 * Turns this object every frame to face the fairy found by tag in Awake.
 */
using UnityEngine;

public class ProtoGrimpanteScript : MonoBehaviour {

	private GameObject Fee;
	private void Awake()
	{
		Fee = GameObject.FindWithTag("Fee");
	}

	private void Update()
	{
		Vector3 P = new Vector3(Fee.transform.position.x, Fee.transform.position.y, Fee.transform.position.z);
		transform.LookAt(P);
	}
}
