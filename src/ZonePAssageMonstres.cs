/*
 * Plays a monster passage when the player enters: it sets the player to Remarquer, starts the
 * monster particles, enables a help display and spawns a sound object. It then hands the player to
 * the ZonePassageDetecterHeros on this same object, which calls EndScene once the player is no
 * longer in Remarquer, Fuir or Pleurer.
 */
using UnityEngine;

public class ZonePAssageMonstres : MonoBehaviour
{
    public GameObject MonstresQuiPassent;
    public ShowAide AideToActive;
    public GameObject SoundToPlay;

    private void Action(GameObject Player)
    {
        PlayerScript script = Player.GetComponent<PlayerScript>();
        script.SetState(PlayerScript.eState.Remarquer);
        MonstresQuiPassent.particleEmitter.emit = true;
        AideToActive.enabled = true;
        Instantiate(SoundToPlay, transform.position, transform.rotation);
        // Enabling the detector starts its per-frame state check, so Player must be set first.
        ZonePassageDetecterHeros detecteur = GetComponent<ZonePassageDetecterHeros>();
        detecteur.Player = Player;
        detecteur.enabled = true;
    }

    public void EndScene()
    {
        AideToActive.enabled = false;
        Destroy(MonstresQuiPassent);
        // Destroying this object also removes the detector, since both are on it.
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Action(other.gameObject);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0.1f, 0.1f, 0.1f, 0.25f);
        Gizmos.DrawCube(transform.position, transform.localScale);
        Gizmos.color = new Color(0.1f, 0.1f, 0.1f, 1f);
        Gizmos.DrawWireCube(transform.position, transform.localScale);
    }
}
