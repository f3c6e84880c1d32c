/*
 * Draws a translucent yellow box over the object's transform in the editor.
 */
using UnityEngine;

public class CollisionGUI : MonoBehaviour {
  void OnDrawGizmos() {
    Gizmos.color = new Color(1,1,0,0.25f);
    Gizmos.DrawCube(transform.position, transform.localScale);
  }
}
