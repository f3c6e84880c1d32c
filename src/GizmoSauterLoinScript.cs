/*
 * Draws the jumpLoin.psd icon at the object's position in the editor.
 */
using UnityEngine;

public class GizmoSauterLoinScript : MonoBehaviour {

	void OnDrawGizmos() {
    Gizmos.DrawIcon(transform.position, "jumpLoin.psd");
  }
}
