/*
 * Draws the jumpHaut.psd icon at the object's position in the editor.
 */
using UnityEngine;

public class GizmoSauterHautScript : MonoBehaviour {

	void OnDrawGizmos() {
    Gizmos.DrawIcon(transform.position, "jumpHaut.psd");
  }
}
