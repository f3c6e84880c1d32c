using System;
using UnityEngine;

public class ZonePassageDetecterHeros : MonoBehaviour
{
    public GameObject Player;

    private void Update()
    {
        PlayerScript component = this.Player.GetComponent<PlayerScript>();
        // The scene ends as soon as the hero is in none of Remarquer, Fuir or Pleurer.
        if (component.State != PlayerScript.eState.Remarquer && component.State != PlayerScript.eState.Fuir && component.State != PlayerScript.eState.Pleurer)
        {
            ZonePAssageMonstres component2 = base.GetComponent<ZonePAssageMonstres>();
            component2.EndScene();
            // Removing itself keeps EndScene from being called again on later frames.
            UnityEngine.Object.Destroy(base.GetComponent<ZonePassageDetecterHeros>());
        }
    }
}
