/*
 * A trigger that, when the player enters, forces the fee along ForceDirection and starts a fade to
 * black. Each frame Update then raises the overlay alpha and lowers the music volume at
 * SpeedFadeOff per second. Once alpha reaches 1, it shows the loading texture and loads NewMap.
 */
using UnityEngine;

public class ChangeMapScript : MonoBehaviour {
  public GameObject FonduNoir;
  public AudioSource Zik;
  public string NewMap; 
  public GameObject Fee; 
  public float SpeedFadeOff = 0.5f; 
  public Vector3 ForceDirection; 
  public GameObject Loading; 
  private bool isActive; 
  
  public void SetFee(GameObject _f) {
    Fee = _f; 
  }
	
	void OnDrawGizmos() {
    Gizmos.color = new Color(255, 0, 255, 255);
    Gizmos.DrawWireCube(transform.position, transform.localScale);
  }

  void OnTriggerEnter(Collider other) {
    if(other.tag == "Player") {
      isActive = true; 
      P2DynamicFeeScript FeeScript = Fee.GetComponent<P2DynamicFeeScript>();
      FeeScript.SetForceDirection(true); 
      FeeScript.SetMoveDirection(ForceDirection);       
    }
  }
  
  private void ChangeMap() {
    // At 0.5 the fade takes two seconds from alpha 0.
    float alpha = FonduNoir.renderer.material.color.a + Time.deltaTime * SpeedFadeOff;
    Zik.volume -= Time.deltaTime * SpeedFadeOff;
    FonduNoir.renderer.material.color = new Color(0, 0, 0, alpha); 
    if(FonduNoir.renderer.material.color.a >= 1) {
      isActive = false; 
      Loading.guiTexture.enabled = true; 
			Application.LoadLevel(NewMap);
		}
  }

	void Update () {
    if(isActive) {
      ChangeMap(); 
    }
	}
}
