using UnityEngine;

/// <summary>
/// Description:
/// Les sous controleurs ont plusieurs fonctions:
/// 1) Controller le joueur
/// 2) Lancement des effet d'animations ou effet de particules
/// 3) Spawn des Objets
/// 
/// </summary>
public class SousControleurScript : MonoBehaviour {
    
    public enum eAction
    {
        NeRienFaire,
        Sauter,
        Ramper,
        Grimper,
        Spawner,
        Boss,
        DisparaitreRoche
    }
    
    public enum eForceOrientation
    {
    	Gauche = 0,
    	Droite = 1,
    	NoForceOrientation = 2,
    }
    
    public eAction Action;
    public eForceOrientation ForceOrientation = eForceOrientation.NoForceOrientation; 
    public bool ForcePlayerSpeed;
    public float jumpSpeed = 15;
    public float PlayerSpeed = 4;
    public float RamperSpeed = 0.5f;
    public int NbrSpawns = 1;
    public GameObject ObjectToSpawn;
    public GameObject MobBossMasterSCS;
    public int BossNbrMonstres = 0;
    public GameObject ObjectToActiveOnWin;
    public GameObject RocheAFaireDisparaitre;
    public GameObject ParticulesRoche;
    public GameObject[] RocheMonstres;
    public GameObject SonRoche;
    
    private GameObject Player;
    private bool isOperating;
    private bool isActive;
    private float old_speed;
    private float PlayerOrientation;
    private float DefaultSpeed = 1;
    private GameObject ObjectSpawned;
    private GameObject ParticulesDisparition;
    private float RocheY;
    
    /// <summary>
    /// Every action except Boss starts disabled, so Update runs only after something re-enables
    /// this component; Boss polls from the start.
    /// </summary>
    void Awake()
    {
    	if (Action != eAction.Boss)
	    {
	    	 enabled = false;
	    }
    	
    	// Requires exactly one object tagged "Player" carrying P2DynamicPlayerScript, or Awake
    	// throws.
    	Player = GameObject.FindWithTag("Player");
    	
    	P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();
    	// Captured once so Normaliser can restore the speed the player had at load time.
    	DefaultSpeed = p.speed;
    }

    void OnDrawGizmos() 
    {
    	if (Action == eAction.NeRienFaire)
    	{
    		Gizmos.DrawIcon (transform.position, "normal.psd");
    	}
    	
    	if (Action == eAction.Sauter)
    	{
    		Gizmos.DrawIcon (transform.position, "jump.psd");
    	}
    	
    	if (Action == eAction.Ramper)
    	{
    		Gizmos.DrawIcon (transform.position, "ramper.psd");
    	}
    	
    	if (Action == eAction.Grimper)
    	{
    		Gizmos.DrawIcon (transform.position, "grimper.psd");
    	}
    	if (Action == eAction.Spawner)
    	{
    		Gizmos.DrawIcon (transform.position, "spawn.psd");
    	}
    	
    	if (Action == eAction.Boss)
    	{
    		Gizmos.DrawIcon (transform.position, "boss.psd");
    	}
    	
    	if (Action == eAction.DisparaitreRoche)
    	{
    		Gizmos.DrawIcon (transform.position, "dispaRocheMagi.psd");
    	}
    }
    
    /// <summary>
    /// Jump is one-shot: isActive true makes later frames poll VerifierControlerAuSol until the
    /// player lands.
    /// </summary>
    void Sauter()
    {
    	//On trouve la CS du player
		P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();
		
        p.NewEtat("ignorer");
        p.SetAttitude("sauter");
        p.SetControle(true); // On controle tout les mouvements
        p.NewMoveDirection(PlayerOrientation,PlayerSpeed,ForcePlayerSpeed);
        
        p.Jump(jumpSpeed);
        p.LetsMove();
        
        isActive = true; // On a activé l'objet controleur
    }
    
    /// <summary>
    /// Restores normal state, control and the start speed, then switches itself off until
    /// re-enabled.
    /// </summary>
    void Normaliser()
    {
    	//On trouve la CS du player
    	P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();

        p.NewEtat("normal"); // On est dans l'état normal 
        p.SetControle(false); // On remet le controle a Normal
        p.ChangeSpeed(DefaultSpeed);
        

        isActive = false;
        enabled = false;
    }
    
    void Ramper()
    {
    	//On trouve la CS du player
		P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();
		
    	p.NewEtat("ramper"); // On se met a ramper
    	p.ChangeSpeed(RamperSpeed);
        p.SetControle(false); // On remet le controle a Normal
        

        isActive = false; 
        enabled = false;
    }
    
    void Grimper()
    {
    	//On trouve la CS du player
		P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();
		
    	p.NewEtat("ignore"); // On ignore l'état normal
    	p.SetAttitude("grimper");
        p.SetControle(true); // On controle tout les mouvements

        isActive = false; // On a désactivé l'objet controleur
        enabled = false; // De même pour la SCS
    }
    
    /// <summary>
    /// Each activation spawns one object and decrements NbrSpawns; once it reaches zero nothing
    /// more spawns, and a later activation gives the control back and switches itself off.
    /// </summary>
    void Spawner()
    {
    	if ((ObjectToSpawn) && (NbrSpawns > 0))
    	{
    		//On trouve la CS du player
			P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();
		
    		p.SetControle(false); // On remet le controle a Normal
    		ObjectSpawned = Instantiate(ObjectToSpawn, transform.position, transform.rotation) as GameObject;
    		
    		NbrSpawns --;
    	
    		isActive = true;
    	}
    	else
    	{
    		ResetPlayerControle();
    		enabled = false;
    	}
    }
    
    /// <summary>
    /// Wins when every linked spawner has reported its monster gone; ObjectToActiveOnWin must have
    /// a renderer.
    /// </summary>
    void Boss()
    {
    	if (BossNbrMonstres == 0)
    	{
    		ObjectToActiveOnWin.renderer.enabled = true;
    		Destroy(gameObject);
    	}
    }
    
    /// <summary>
    /// Runs every frame while active: the first frame (no particles yet) sets up effects and
    /// freezes the player, later frames move the rock.
    /// </summary>
    void DisparaitreRoche()
    {
    	P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();
    	
    	
    	if (ParticulesDisparition == null)
    	{
    		Vector3 myPos = RocheAFaireDisparaitre.transform.position;
    		// Particles sit 4.25 units below and 5 units in front of the rock on z.
    		Vector3 MyParticulesPos = new Vector3 (myPos.x,RocheAFaireDisparaitre.transform.position.y - 4.25f,RocheAFaireDisparaitre.transform.position.z - 5);
    		ParticulesDisparition = Instantiate(ParticulesRoche,MyParticulesPos,RocheAFaireDisparaitre.transform.rotation) as GameObject;
    		Instantiate(SonRoche,transform.position,transform.rotation); // Le son est la
    		RocheY = RocheAFaireDisparaitre.transform.position.y;
    		p.NewEtat("ignore");
    		p.SetAttitude("regardDroit");
    		p.ResetMoveDirection();
    	}
    	    	
    	// Stops once the rock is 9 units below its start height; translation is along local z, so
    	// the rock must be rotated for that to lower it.
    	if (RocheAFaireDisparaitre.transform.position.y > (RocheY-9))
    	{
    		RocheAFaireDisparaitre.transform.Translate(0,0,Time.deltaTime);
    	}
    	
    	else
    	{
    		p.NewEtat("normal");
    		p.SetAttitude("static");
    		p.SetControle(false);
    		Destroy(ParticulesDisparition);
    		// Each linked object must carry a SousControleurScript; enabling it starts its own
    		// action.
    		for (int i = 0; i < RocheMonstres.Length;i++)
    		{
    			SousControleurScript monstre = RocheMonstres[i].GetComponent<SousControleurScript>();
    			
    			monstre.enabled = true;
    		}
    		
    		Destroy(gameObject);
    		
    		
    	}
    }

    /// <summary>
    /// A forced orientation overrides the value passed in.
    /// </summary>
    public void SetPlayerOrientation(float _orientation)
    {
    	if (ForceOrientation == eForceOrientation.NoForceOrientation)
        	PlayerOrientation = _orientation;

        else
        {
        	DefineForceOrientation();
        }
    }
    
    void DefineForceOrientation()
    {
    	// Droite maps to -1 and Gauche to 1, opposite to the enum's 0/1 values.
    	if (ForceOrientation == eForceOrientation.Droite)
    	{
    		PlayerOrientation = -1;
    	}
    	
    	if (ForceOrientation == eForceOrientation.Gauche)
    	{
    		PlayerOrientation = 1;
    	}
    }
    
    void ResetPlayerControle()
    {
       //On trouve la CS du player
    	P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();
    	p.SetControle(false);
    }
    
    void VerifierControlerAuSol()
    {
    	//On trouve la CS du player
    	P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();
    	
    	if (p.GetIsGrounded())
        {
            p.NewEtat("normal"); // On est dans l'état normal 
            ResetPlayerControle();
            isActive = false;
            enabled = false;
        }
    }
    
    void VerifierDead()
    {
    	// Unity's null check is true once the spawned object is destroyed, so this fires when the
    	// monster dies.
    	if (ObjectSpawned == null)
    	{
    		if (MobBossMasterSCS)
    		{
    			SousControleurScript boss = MobBossMasterSCS.GetComponent<SousControleurScript>(); //Permet de retirer un point au monstre Boss
    			// One fewer monster for the boss; Boss() wins when this reaches exactly zero.
    			boss.BossNbrMonstres --;
    		}
    		isActive = false;
            enabled = false;
    	}
    }
    
    /// <summary>
    /// While not active every frame re-runs the action; once active only Sauter and Spawner have
    /// follow-up checks.
    /// </summary>
    void Update () {
    	//Debut du script d'activation
        if (isActive == false)
        {
        	//On trouve la CS du player
			P2DynamicPlayerScript p = Player.GetComponent<P2DynamicPlayerScript>();
			
        	if (Action != eAction.Boss)
        	{
            	p.SetControle(true); // On controle tout les mouvements
            }
            
            else 
            {
            	Boss() ;
            }

			if (Action == eAction.Sauter)
			{
				Sauter ();
			}
			
			if (Action == eAction.NeRienFaire)
			{
				Normaliser ();
			}
			
			if (Action == eAction.Ramper)
			{
				Ramper ();
			}
			
			if (Action == eAction.Grimper)
			{
				Grimper ();
			}
			
			if (Action == eAction.Spawner)
			{
				Spawner ();
			}
			
			if (Action == eAction.DisparaitreRoche)
			{
				DisparaitreRoche ();
			}
          
        }
        else 
        {
        	if (Action == eAction.Sauter)
			{
				VerifierControlerAuSol ();
			}

			if (Action == eAction.Spawner)
			{
				VerifierDead ();
			}
        }
    }
}
