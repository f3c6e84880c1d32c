/*
 * Draws the ramper.psd icon at the object's position in the editor.
 */
using UnityEngine;

public class GizmoRamperScript : MonoBehaviour {

	void OnDrawGizmos() {
    Gizmos.DrawIcon(transform.position, "ramper.psd");
  }
}
