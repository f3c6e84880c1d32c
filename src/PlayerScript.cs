using UnityEngine;

/// <summary>
/// Hero of the final levels: waits following the fairy, notices a danger, flees, cries, then waits
/// again; FSMAssommer runs the stunned state.
/// </summary>
public class PlayerScript : MonoBehaviour {
	
	public enum eState
	{
		Attendre,
		Remarquer,
		Fuir,
		Pleurer,
		Assommer
	}
	
	public enum eAngleTete
	{
		haut,
		droit,
		bas
	}
	
	public eState State = eState.Attendre;
	public eAngleTete AngleTete = eAngleTete.droit;
	public float speed = 6.0f;
	public float gravity = 20.0f;
	public float TimeRemarquer = 1.0f;
	public float TimeFuir = 2.0f;
	public float FuirSpeed = 8.0f;
	public float TimePleurer = 2.0f;
	
	/// <summary>
	/// The last save point's number, kept across the reload of the level SaveLevel where it was
	/// made; -1 before any save.
	/// </summary>
	private static int Save = -1;
	private static int SaveLevel;
	private GameObject Fee;
	private Vector3 moveDirection = Vector3.zero;
	private float SensMarche = 1;
	private float cpt;
	
	void Start () {
		Fee = GameObject.FindWithTag("Fee");
		SetState(State);
		if(Save >= 0 && SaveLevel == Application.loadedLevel)
		{
			foreach(ZoneSavePoint z in FindObjectsOfType(typeof(ZoneSavePoint)))
			{
				if(z.SaveNumber == Save)
				{
					transform.position = z.transform.position;
				}
			}
		}
	}
	
	/// <summary>
	/// FSMAssommer runs exactly while Assommer; the other states are timed here.
	/// </summary>
	public void SetState (eState _s) {
		State = _s;
		GetComponent<FSMAssommer>().enabled = (_s == eState.Assommer);
		if(_s == eState.Remarquer)
		{
			cpt = TimeRemarquer;
		}
		if(_s == eState.Fuir)
		{
			cpt = TimeFuir;
		}
		if(_s == eState.Pleurer)
		{
			cpt = TimePleurer;
		}
	}
	
	public void SetSave (int _s) {
		Save = _s;
		SaveLevel = Application.loadedLevel;
	}
	
	public float GetVelocity () {
		return GetComponent<CharacterController>().velocity.x;
	}
	
	public void Perdre () {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void Attendre () {
		// Dead zone of 2 units, as in the prototype: he follows only a fairy farther away on x.
		if(Fee.transform.position.x - 2 > transform.position.x)
		{
			moveDirection.x = speed;
		}
		if(Fee.transform.position.x + 2 < transform.position.x)
		{
			moveDirection.x = -speed;
		}
		if(moveDirection.x != 0)
		{
			SensMarche = Mathf.Sign(moveDirection.x);
		}
	}
	
	void QuelleHauteur () {
		float LimiteHaute = 1.5f;
		float LimiteBasse = 0;
		if(Fee.transform.position.y > transform.position.y + LimiteHaute)
		{
			AngleTete = eAngleTete.haut;
		}
		else if(Fee.transform.position.y > transform.position.y - LimiteBasse)
		{
			AngleTete = eAngleTete.droit;
		}
		else
		{
			AngleTete = eAngleTete.bas;
		}
	}
	
	/// <summary>
	/// Remarquer, then Fuir away from the way he faced, then Pleurer, each for its time, then
	/// Attendre.
	/// </summary>
	void Compteur (eState _suivant) {
		cpt -= Time.deltaTime;
		if(cpt <= 0)
		{
			SetState(_suivant);
		}
	}
	
	void Update () {
		moveDirection.x = 0;
		if(State == eState.Attendre && Fee)
		{
			Attendre();
			QuelleHauteur();
		}
		if(State == eState.Remarquer)
		{
			Compteur(eState.Fuir);
		}
		else if(State == eState.Fuir)
		{
			moveDirection.x = -SensMarche * FuirSpeed;
			Compteur(eState.Pleurer);
		}
		else if(State == eState.Pleurer)
		{
			Compteur(eState.Attendre);
		}
		CharacterController controller = GetComponent<CharacterController>();
		if(controller.isGrounded)
		{
			moveDirection.y = 0;
		}
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
}
