/*
 * Marks a trigger zone where the player can be noticed. While the player is inside, each frame
 * compares the player's head angle with AngleDanger. On a match, or when the head angle is droit,
 * it puts the player into the Remarquer state. Actif then blocks further checks until the player
 * leaves and re-enters.
 */
using UnityEngine;

public class ZoneDangerScript : MonoBehaviour
{
    public PlayerScript.eAngleTete AngleDanger;
    public bool isEnter;
    private GameObject Player;
    public bool Actif;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isEnter = true;
            Actif = false;
            Player = other.gameObject;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isEnter = false;
            Actif = false;
        }
    }

    private void Update()
    {
        // Actif is cleared on both enter and exit, so the player can be noticed at most once per
        // stay.
        if (isEnter && !Actif)
        {
            DetectAngle();
        }
    }

    private void DetectAngle()
    {
        // Player is assigned only in OnTriggerEnter, and this runs only while isEnter is true, so
        // Player has been set by this point.
        PlayerScript script = Player.GetComponent<PlayerScript>();
        if (AngleDanger == script.AngleTete || script.AngleTete == PlayerScript.eAngleTete.droit)
        {
            script.SetState(PlayerScript.eState.Remarquer);
            Actif = true;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(1f, 0f, 0f, 0.25f);
        Gizmos.DrawCube(transform.position, transform.localScale);
        Gizmos.color = new Color(1f, 1f, 0f, 1f);
        Gizmos.DrawWireCube(transform.position, transform.localScale);
        // The icon sits 2 units above the zone for droit and 2 units below for any other angle.
        if (AngleDanger == PlayerScript.eAngleTete.droit)
        {
            Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z), "panneau-danger32.png");
        }
        else
        {
            Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y - 2f, transform.position.z), "panneau-danger32.png");
        }
    }
}
