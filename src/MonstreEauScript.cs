/*
 * Fixes the player with the Player tag in Awake and draws the trigger volume as a wire cube gizmo.
 */
using UnityEngine;

public class MonstreEauScript : MonoBehaviour
{
    
	public GameObject	FauxPlayer;
	public GameObject   Monstre;
	public GameObject	MyCamera;
	public GameObject	FonduNoir;
	
	private GameObject 	Player;
	
	private int			Etape;
	
	public float		Tremblement = 0.1f;
	
	
	
	
	
	void Awake()
	{
		Player = GameObject.FindWithTag("Player");
	}
	
	
	
	
	void OnDrawGizmos() 
	{	
        Gizmos.color = new Color(0.0f, 150.0f, 0.0f, 255.0f);
        Gizmos.DrawWireCube(transform.position, transform.localScale);
	}
	
	void OnTriggerEnter (Collider other)
	{
	}
	
	
	
	/// <summary>
	/// Puts the player in the "ignore" state, clears its movement, hides its renderer and moves to
	/// the next stage.
	/// </summary>
	void Etape1()
	{
		P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript>();
		
		moveScript.NewEtat("ignore");
		moveScript.ResetMoveDirection();
		
		Player.GetComponent<Renderer>().enabled = false;
		
		
		Etape++;	
		
	}
	
	
    void Update ()
	{    
	
		
		
	}
}
