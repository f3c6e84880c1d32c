/*
 * Runs a timed state for the player: enabling the component makes it invincible, spawns a star
 * effect and plays the sonAssomer clip, then Update counts down from TimeToWakeUp. Invincibility
 * ends at the halfway mark, and at zero the player goes back to PlayerScript's Attendre state with
 * the head straight. Disabling it destroys the star effect.
 */
using UnityEngine;

public class FSMAssommer : MonoBehaviour {
    
    
    public float TimeToWakeUp = 2.0f;
    public float[] AnimHerosX = new float[8];
    public float[] AnimHerosY = new float[8] {0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f};
    public bool invincible = true;
    public bool ShowEtoiles;
    public GameObject Etoiles;
    public AudioClip sonAssomer;
    public Texture2D shape; //Permet de rogner notre hitzone
    
    private float cpt;
    private GameObject PrefabEtoiles;
    private float Invincibilite;
    
    void Awake () {
        // Computed once, so changing TimeToWakeUp after Awake does not move this threshold.
        Invincibilite = TimeToWakeUp * 0.5f;
    }
    
    void OnEnable () 
    {
    	audio.Stop();
        invincible = true;
        
        if (Etoiles)
        {
         	Vector3 NewPos = new Vector3 (transform.position.x - 0.5f, transform.position.y + 0.5f, transform.position.z);
         	PrefabEtoiles = Instantiate (Etoiles,NewPos,transform.rotation) as GameObject;
        }
        
        cpt = TimeToWakeUp;
        audio.PlayOneShot(sonAssomer);
    }
    
    
   
    void OnDisable()
    {
        if (Etoiles)
        {
            Destroy(PrefabEtoiles);
        }
        
    }
    
    public bool GetInvincible()
    {
        return invincible;
    }

   
    void Update () // Pas besoin de changer position la c'est pareil
    {
        Compteur ();
    }
    
    void Compteur ()
    {
    	// With TimeToWakeUp 2, invincible turns false once cpt falls below 1, about a second after
    	// enabling.
    	if (cpt < Invincibilite && invincible == true)
    	{
    	    invincible = false;
    	}
    	
        if (cpt > 0.0f)
        {
            cpt -= Time.deltaTime;
        }
        else 
        {
            ChangeState ();
        }
    }
     
    void PlayMarche(AudioClip _a)
    {
    	audio.clip = _a;
    	audio.Play (); 
    }

    void ChangeState ()
    {
    	PlayerScript p = GetComponent<PlayerScript>();
    	p.AngleTete = PlayerScript.eAngleTete.droit;
    	p.SetState(PlayerScript.eState.Attendre);
    }
}
