/*
 * Draws the grimper.psd icon at the object's position in the editor.
 */
using UnityEngine;

public class GizmoGrimperScript : MonoBehaviour {

  void OnDrawGizmos() {
    Gizmos.DrawIcon(transform.position, "grimper.psd");
  }
}
