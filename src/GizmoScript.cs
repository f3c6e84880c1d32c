/*
 * Draws the icon named in Image at the object's position in the editor.
 */
using UnityEngine;

public class GizmoScript : MonoBehaviour {
  public string Image;

  void OnDrawGizmos() {
    Gizmos.DrawIcon(transform.position, Image);
  }
}
