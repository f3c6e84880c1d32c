/*
 * Draws this object's bounds in the editor as a translucent red box with an opaque red wire
 * outline.
 */
using UnityEngine;

public class ZoneBlocFee : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(1f, 0.1f, 0.1f, 0.25f);
        Gizmos.DrawCube(transform.position, transform.localScale);
        Gizmos.color = new Color(1f, 0.1f, 0.1f, 1f);
        Gizmos.DrawWireCube(transform.position, transform.localScale);
    }
}
