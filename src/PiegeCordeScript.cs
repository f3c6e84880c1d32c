/*
 * Drives a rope trap in stages: a player entering the trigger reveals the trap, hides the player
 * through ControleRenderer and plays the default animation. Update then counts down for TimeAnim,
 * moving Etape from 0 to 1, and then for TimeAction, after which CanPlay is set. A fairy entering
 * with a magnitude of at least MaxForce then cuts the rope. With the defaults 1 and 3, the rope
 * can be cut about four seconds after the player enters. EndScript restores the player and
 * disables this script.
 */
using UnityEngine;

public class PiegeCordeScript : MonoBehaviour
{
	public float 		TimeAnim = 1.0f;
	
	private bool		AnimPlay;
	
	
	public float 		TimeAction =  3.0f;
	private float		cptAction;
	
	private bool		CanPlay;
	
	private int			Etape;
	
	private GameObject 	Player;
	
	void Awake()
	{
		renderer.enabled = false;
		Player = GameObject.FindWithTag("Player");
	}
	
	void OnTriggerEnter (Collider other)
	{
		// From Etape 2 on, after the cut, triggers are ignored.
		if ( Etape < 2)
		{
			VerifierTrigger(other);
		}
		
	}
	
	
	void VerifierTrigger(Collider other)
	{
		if ( other.tag == "Player")
		{
			P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript>();
		
			moveScript.ControleRenderer("ignore", false);
			
			
			renderer.enabled = true;
			
			animation.Play();
			AnimPlay = true;
			// A player entering again before the cut resets the countdown to TimeAnim, even while
			// Etape is 1.
			cptAction = TimeAnim;
			
		}
		
		if ( CanPlay == true && other.tag== "Fee")
		{
			
			P2DynamicFeeScript FeeScript = other.gameObject.GetComponent<P2DynamicFeeScript>();
			
			if ( FeeScript.GetMagnitude() >= FeeScript.MaxForce)
			{
				Couper();
			}
		}
		
	}
	
	void Couper()
	{
		print("couper");
		Etape++;
		animation.Play("HerosCordeTombe");
	}
	
	public void EndScript()
	{
		renderer.enabled = false;
		// set player
		P2DynamicPlayerScript moveScript = Player.GetComponent<P2DynamicPlayerScript>();
		
		moveScript.ControleRenderer("normal", true);
		
		enabled = false;		
	}
	
	
	void VerifierTemps()
	{
		cptAction -= Time.deltaTime;
		
		// Both checks use the same expired counter, but pIndicateur resets it, so the second stage
		// waits a full TimeAction.
		if (cptAction <= 0.0f && Etape == 0)
		{
			pIndicateur();
		}
		
		if (cptAction <= 0.0f && Etape == 1)
		{
			CanPlay = true;
		}
	}
	
	void pIndicateur()
	{
		cptAction = TimeAction;
		Etape++;
	}
	
	
	void aIndicateur()
	{
	}
	
	
	void Update ()
	{    
		// Once CanPlay is true, the countdown stops and the trap waits only for the fairy.
		if ( AnimPlay == true && CanPlay == false)
		{
			VerifierTemps();
		}
		
		
		if ( Etape == 1)
		{
			aIndicateur();
		}
		
		
	}
}
