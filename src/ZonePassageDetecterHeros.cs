/*
 * Each frame, once the player's state is none of Remarquer, Fuir or Pleurer, it ends the sibling
 * ZonePAssageMonstres scene and removes this component.
 */
using UnityEngine;

public class ZonePassageDetecterHeros : MonoBehaviour
{
    public GameObject Player;

    private void Update()
    {
        // Player must be assigned before this component is enabled.
        PlayerScript script = Player.GetComponent<PlayerScript>();
        if (script.State != PlayerScript.eState.Remarquer && script.State != PlayerScript.eState.Fuir && script.State != PlayerScript.eState.Pleurer)
        {
            ZonePAssageMonstres zone = GetComponent<ZonePAssageMonstres>();
            zone.EndScene();
            Destroy(GetComponent<ZonePassageDetecterHeros>());
        }
    }
}
