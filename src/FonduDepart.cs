/*
 * Covers the screen with the noir texture, waits timeBeforeFade seconds, then lowers its alpha by
 * one per second for timeToFade seconds and destroys its own GameObject.
 */
using UnityEngine;

public class FonduDepart : MonoBehaviour {


	public Texture noir;
	public float timeBeforeFade = 1.0f;
	public float timeToFade = 1.0f;
	
	private float cpt;
	private int etat = 0;
	private float alpha = 1.0f;
	
	void Awake()
	{
		cpt = timeBeforeFade;
	}
	
	void Update () {
		switch (etat)
		{
		case 0 : 
			Etat1 ();
			break;
		case 1 :
			Etat2 ();
			break;
		}
	
	}
	
	void Etat1 ()
	{
		if (cpt > 0.0f)
		{
			cpt -= Time.deltaTime;
		}
		else 
		{
			cpt = timeToFade;
			etat = 1;
		}
	}
	
	void Etat2 ()
	{
		if (cpt > 0)
		{
			cpt -= Time.deltaTime;
			alpha -= Time.deltaTime;
		}
		else 
		{
			Destroy (this.gameObject);
		}
	}
	
	void OnGUI ()
	{	
		Color c = GUI.color;
		// Keeps the current GUI tint and replaces only its alpha, so the overlay fades without
		// recolouring.
		GUI.color = new Color (c.r,GUI.color.g,GUI.color.b,alpha);
		GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height),noir,ScaleMode.ScaleAndCrop,true,10);
	}
}
