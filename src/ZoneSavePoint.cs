/*
 * Records SaveNumber on the player the first time the player enters, then disables itself. Green
 * gizmos show the zone in the editor.
 */
using UnityEngine;

public class ZoneSavePoint : MonoBehaviour
{
    public int SaveNumber;

    private void OnTriggerEnter(Collider other)
    {
        // Trigger callbacks still reach disabled scripts, so this enabled check is what makes the
        // save point single-use.
        if (other.tag == "Player" && enabled)
        {
            PlayerScript script = other.GetComponent<PlayerScript>();
            script.SetSave(SaveNumber);
            enabled = false;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0.5f, 1f, 0f, 0.25f);
        Gizmos.DrawCube(transform.position, transform.localScale);
        Gizmos.color = new Color(0.5f, 1f, 0f, 1f);
        Gizmos.DrawWireCube(transform.position, transform.localScale);
    }
}
