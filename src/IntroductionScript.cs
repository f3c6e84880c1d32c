/*
 * Runs the intro sequence: public methods spawn sound prefabs at this transform, forward player
 * creation and activation to TroncFeeScript on TroncFee, and start timed effects. Update then runs
 * up to three independent per-frame ramps, each gated by its own flag and switching itself off at
 * its limit: light intensity, the fade of the title, credits and click textures, and music volume.
 */
using UnityEngine;

public class IntroductionScript : MonoBehaviour
{
	

	public Light 		MyLight;
	public float 		SpeedLight;
	public float 		MaxLight;
	public GUITexture 	credits;
	public GUITexture 	clic;
	public GameObject[]	Objects = new GameObject[0];
	public string[]		IntroAnimations = new string[0];
	public GameObject	TroncFee;
	public GameObject	FondNoir;
	public GameObject	SonReveil;
	public GameObject	EcranTitre;
	public GameObject	SonHerosTirerSonPied;
	public GameObject	SonFeeApparait;
	public GameObject	SonHerosSEnvole;
	public Behaviour	Aide;
	
	private int			ActiveGameObject;
	private string		ActiveAnimation;
	
	
	private bool		isActive;
	
	private bool		MenuOff;
	private bool		MusiqueOn;
	public float		MusiqueSpeed = 0.1f;
	
	
	
	void Start ()
	{

		Screen.showCursor = true;

	}
	
	
	
	
	public void ActiverAide()
	{
		Aide.enabled = true;
	}
	
	
	
	/// <summary>
	/// Objects and IntroAnimations are parallel arrays, so _go must be a valid index in both; the
	/// index and name are stored first because DeclareAnimation reads both fields.
	/// </summary>
	public void SetActiveGameObject(int _go)
	{
		ActiveGameObject = _go;
		SetActiveAnimation(IntroAnimations[_go]);
		DeclareAnimation();
		
	}
	
	public void MakeSoundHerosTirer()
	{
		Instantiate(SonHerosTirerSonPied, transform.position, transform.localRotation);
	}
	
	
	public void MakeSoundHerosSEnvole()
	{
		Instantiate(SonHerosSEnvole, transform.position, transform.localRotation);
	}
	
	public void MakeSoundFeeApparait()
	{
		Instantiate(SonFeeApparait, transform.position, transform.localRotation);
	}
	
	
	public void CreatePlayer()
	{
		TroncFee.GetComponent<TroncFeeScript>().CreatePlayer();
	}
	
	public void SetActiveGame()
	{
		TroncFee.GetComponent<TroncFeeScript>().SetActive();
	}
	
	
	public void SetActiveAnimation(string _a)
	{
		ActiveAnimation =_a;
	}
	
	public void DeclareAnimation()
	{
		Objects[ActiveGameObject].animation.Play(ActiveAnimation);
	}
	
	public void SetActive()
	{
		isActive = true;
	}
	
	/// <summary>
	/// Starts the title fade and the music fade-in together in the same frame.
	/// </summary>
	public void SetMenuOff()
	{
		MenuOff = true;
		MusiqueOn = true;
		audio.Play();
	}
	
	
	
	
	public void Instantiation()
	{
		Instantiate(SonReveil, transform.position, transform.localRotation);
	}
	
	/// <summary>
	/// Grows by SpeedLight per second; with SpeedLight 2 and MaxLight 4 it takes about two seconds
	/// from zero, and it may overshoot MaxLight by one frame's step.
	/// </summary>
	void TurnLightOn()
	{
		MyLight.intensity += Time.deltaTime*SpeedLight;
		
		if ( MyLight.intensity >= MaxLight)
		{
			isActive = false;
		
		}
		
	}
	
	/// <summary>
	/// Alpha drops by one per second, so an opaque title disappears in about a second; all three
	/// textures get the same grey colour and alpha, but only EcranTitre's alpha ends the fade.
	/// </summary>
	void TurnAlphaOff()
	{
		float m_Alpha;
		
		
		
		m_Alpha = EcranTitre.guiTexture.color.a - Time.deltaTime;
		
		EcranTitre.guiTexture.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
		credits.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
		clic.color = new Color(0.5f,0.5f,0.5f,m_Alpha);
		
		
		
		if ( EcranTitre.guiTexture.color.a <= 0)
		{
			
			MenuOff = false;
		}
		
		
	}
	
	/// <summary>
	/// With the default MusiqueSpeed of 0.1, volume rises from 0 to 1 in about ten seconds.
	/// </summary>
	void TurnMusiqueOn()
	{
		audio.volume += Time.deltaTime*MusiqueSpeed;
		
		if ( audio.volume >= 1)
		{
		MusiqueOn = false;
		}
		
	}
	
	
	
	
	void Update ()
	{
		if ( isActive == true)
		{
			TurnLightOn();
		}
		
		if (MenuOff == true)
		{
			TurnAlphaOff();	
		}
		
		if ( MusiqueOn == true)
		{
			TurnMusiqueOn();
		}
		
	}
}
