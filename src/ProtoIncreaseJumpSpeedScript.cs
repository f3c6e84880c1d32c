using UnityEngine;

public class ProtoIncreaseJumpSpeedScript : MonoBehaviour
{
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
