using UnityEngine;

/// <summary>
/// Hides the cursor and moves this object to the mouse's viewport coordinates, each between 0 and
/// 1.
/// </summary>
public class ProtoFeeShapeScript : MonoBehaviour
{

		public void Awake ()
		{
				Screen.showCursor = false;
		}

		void OnGUI ()
		{
				Vector3 posZoom = (Camera.main.ScreenToViewportPoint (Input.mousePosition));
				transform.position = posZoom;
		}
}
