using UnityEngine;

/// <summary>
/// Destroys the spawned message two seconds after it appears.
/// </summary>
public class ProtoMessageScript : MonoBehaviour
{
		public Transform MessageParent;

		void Awake ()
		{
				Destroy (gameObject, 2);
		}

		void Update ()
		{
		
		}
}
