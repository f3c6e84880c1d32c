using UnityEngine;

public class ZoneFinScript : MonoBehaviour
{
	public GameObject FonduNoir;
    public GUIText ZeText;
	private bool End;
	private GameObject Player;
	private GameObject Fee;

	/// <summary>
	/// Player and Fee are found once by tag, so both must exist at scene load for the trigger to
	/// work.
	/// </summary>
	private void Awake()
	{
		this.Player = GameObject.FindWithTag("Player");
		this.Fee = GameObject.FindWithTag("Fee");
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			P2DynamicPlayerScript component = this.Player.GetComponent<P2DynamicPlayerScript>();
			P2DynamicFeeScript component2 = this.Fee.GetComponent<P2DynamicFeeScript>();
			component.NewEtat("ignore");
			component.ResetMoveDirection();
			component2.CanMove = false;
			// End is never cleared, so the fade and message keep updating every frame after entry.
			this.End = true;
		}
	}

	private void Update()
	{
		if (this.End)
		{
            // Alpha moves toward the target by at most Time.deltaTime each frame.
            float num = Mathf.MoveTowards(this.FonduNoir.renderer.material.color.a, 255f, Time.deltaTime);
            this.FonduNoir.renderer.material.color = new Color(0f, 0f, 0f, num);
            this.ZeText.text = "Thank you for playing the demo !\nThe full version will be available \n on the website : http://www.game-studio.example";
		}
	}
}
