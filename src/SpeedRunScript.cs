/*
 * Shows an on-screen run timer once Go is set through SetGo; the text stays blank until then. The
 * space key only flips Show.
 */
using UnityEngine;

public class SpeedRunScript : MonoBehaviour {
	
	private float SpeedTime;
	private bool Show;
	private bool Go;
	
	private void Awake()
	{
		guiText.text = string.Empty ;
	}
	
	private void SetGo( bool _g )
	{
		Go = _g ;
	}

	//TIMER
	private void Timer()
	{
		SpeedTime += Time.deltaTime;
		// Casting to int shows whole seconds. For example, 12.9 seconds is shown as "Speed run :
		// 12".
		guiText.text = "Speed run : " + (int)(SpeedTime);
	}

	//UPDATE
	private void Update()
	{
		if(Input.GetKeyUp("space"))
		{
			if(Show == false)
			{
				Show = true ;
			}
			else
			{
				Show = false ;
			}
		}
		if(Go == true)
		{
			Timer();
		}
	}
}
