/*
 * Ends the demo when the player enters the trigger. It stops the player's and the Fee's movement.
 * Then, each frame, it fades FonduNoir toward black and shows a closing message.
 */
using UnityEngine;

public class ZoneFinScript : MonoBehaviour
{
	public GameObject FonduNoir;
    public GUIText ZeText;
	private bool End;
	private GameObject Player;
	private GameObject Fee;

	private void Awake()
	{
		// Both objects are looked up once by tag, so each must exist when this component awakes.
		Player = GameObject.FindWithTag("Player");
		Fee = GameObject.FindWithTag("Fee");
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript>();
			P2DynamicFeeScript FeeScript = Fee.GetComponent<P2DynamicFeeScript>();
			moveScript.NewEtat("ignore");
			moveScript.ResetMoveDirection();
			FeeScript.CanMove = false;
			End = true;
		}
	}

	private void Update()
	{
		if (End)
		{
            // MoveTowards raises the alpha by at most Time.deltaTime per frame.
            float alpha = Mathf.MoveTowards(FonduNoir.renderer.material.color.a, 255f, Time.deltaTime);
            FonduNoir.renderer.material.color = new Color(0f, 0f, 0f, alpha);
            ZeText.text = "Thank you for playing the demo !\nThe full version will be available \n on the website : http://www.game-studio.example";
		}
	}
}
