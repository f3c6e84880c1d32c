/*
 * Logs the mouse delta for each mouse event that reaches OnGUI.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {



  void OnGUI() {
    Event e = Event.current;
    if(e.isMouse) {
      Debug.Log(e.delta); 
    }
  }
}
