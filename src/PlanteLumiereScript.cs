/*
 * When the fairy enters this trigger, turns her into a super fairy through BecomeSuperFee, unless
 * SuperFee is already true.
 */
using UnityEngine;

public class PlanteLumiereScript : MonoBehaviour {
	
	private GameObject Cible;
	private void Awake()
	{
		Cible = GameObject.FindWithTag("Fee");
	}
	
	private void OnTriggerEnter( Collider other)
	{
		if(other.tag == "Fee")
		{
			P2DynamicFeeScript F = Cible.GetComponent<P2DynamicFeeScript>();
			if(F.SuperFee == false)
			{
				F.BecomeSuperFee();
			}
		}
	}
}
