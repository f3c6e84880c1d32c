/*
 * Shows help TimeToActive seconds after being enabled by spawning the help and bubble prefabs as
 * children, and destroys them when disabled. Between enable and Activation the object is held at
 * scale 1. Its authored scale is restored on Activation, so the children, which are parented at
 * unit scale, then grow with it. With FollowPlayer, the object keeps the offset from the player
 * that it had at Awake.
 */
using UnityEngine;

public class ShowAide : MonoBehaviour {

	public bool FollowPlayer;
	public GameObject AidePrefab;
	public GameObject BullePrefab;
	public float TimeToActive;
	private float cpt;
	private GameObject AideInstance;
	private GameObject BulleInstance;
	private Vector3 Scale;
	private bool compter;
	private Vector3 Offset;
	private Transform Player;
	
	private void Awake()
	{
		if(FollowPlayer)
		{
			Player = GameObject.FindGameObjectWithTag("Player").transform;
			// Offset is the player minus this object, so Update's Player.position - Offset keeps
			// the same relative position.
			Offset = Player.position - transform.position;
		}
		// The authored scale is saved before being reset, because OnDisable and Activation restore
		// it.
		Scale = transform.localScale;
		transform.localScale = new Vector3(1 , 1 , 1);
	}
	
	void OnEnable()
	{
		transform.localScale = new Vector3(1 , 1 , 1);
		// Each enable restarts the countdown. For example, with TimeToActive 2 the help appears 2
		// seconds after the player steps onto a sign.
		cpt = TimeToActive;
		compter = true;
	}
	
	void OnDisable()
	{
		if(AideInstance)
		{
			Destroy(AideInstance);
		}
		if(BulleInstance)
		{
			Destroy(BulleInstance);
		}
		transform.localScale = Scale;
	}
	
	private void Update()
	{
		if(FollowPlayer)
		{
			transform.position = Player.position - Offset;
		}
		if(compter == true)
		{
			if(cpt > 0)
			{
				cpt -= Time.deltaTime;
			}
			else
			{
				Activation();
				// Clearing compter makes the help spawn only once per enable.
				compter = false;
			}
		}
	}
	
	private void Activation()
	{
		AideInstance = Instantiate(AidePrefab, transform.position, transform.rotation) as GameObject;
		BulleInstance = Instantiate(BullePrefab, transform.position, transform.rotation) as GameObject;
		AideInstance.transform.parent = transform;
		BulleInstance.transform.parent = transform;
		transform.localScale = Scale;
	}
}
