/*
 * Runs a tree-trunk intro: after SetActive, the player must move the mouse upward above minY to
 * release the fairy. CalcMouse counts the frames in which the cursor rose while above minY. At
 * MinValueToPlay it calls ShowFee, which spawns the fairy and particles, creates a hidden, frozen
 * player, plays the camera's fall animation and hands the fairy to the map zone. isRespawned stops
 * any further counting. ShowPlayer later reveals the player and gives back control.
 */
using UnityEngine;

public class TroncFeeScript : MonoBehaviour {
	public float MinValueToPlay;
	public float minY;
	public GameObject ParticuleFee;
	public GameObject Fee;
	public GameObject PositionParticules;
	public GameObject PositionFee;
	public GameObject MyCamera;
	public GameObject HerosPlayer;
	public GameObject HerosPosition;
	public Camera MyOrthoCamera;
	public GameObject Bulle4;
	private GameObject myHeros;
	
	public GameObject ZoneMap;
	public Behaviour Aide;
	public float ActualValueOfMouse;
	private Vector3 oldMp;
	public bool isActive;
	public bool isRespawned;
	//===================================================
	
	public void SetActive()
	{
		isActive = true;
		// oldMp is seeded with the current position so the first frame does not count as a rise.
		oldMp = Input.mousePosition;
	}
	
	public void ShowPlayer()
	{
		P2DynamicPlayerScript P = myHeros.GetComponent<P2DynamicPlayerScript>();
		P.NewEtat("normal");
		P.SetRenderer(true);
	}
	
	public void CreatePlayer()
	{
		// The player is spawned hidden and set to ignore. myHeros is only set here, so ShowPlayer
		// must come after CreatePlayer.
		myHeros = Instantiate(HerosPlayer , HerosPosition.transform.position , HerosPlayer.transform.localRotation) as GameObject;
		P2DynamicPlayerScript P = myHeros.GetComponent<P2DynamicPlayerScript>();
		P.NewEtat("ignore");
		P.SetRenderer(false);
	}
	
	private void ShowFee()
	{
		Instantiate(ParticuleFee , PositionParticules.transform.position , PositionParticules.transform.localRotation);
		GameObject F = Instantiate(Fee , PositionFee.transform.position , PositionFee.transform.localRotation) as GameObject;
		P2DynamicFeeScript FeeScript = F.GetComponent<P2DynamicFeeScript>();
		FeeScript.OrthoCamera = MyOrthoCamera;
		CreatePlayer();
		
		Aide.enabled = false;
		MyCamera.animation.Play("HerosTombe");
		
		// The fairy starts with a small down-right push and is marked hurt for 0.5 seconds.
		FeeScript.SetMoveDirection(new Vector3(0.0625f,-0.125f,0));
		FeeScript.SetHurt(true);
		FeeScript.SetCurrentDirection();
		FeeScript.SetCompteurHurt(0.5f);
		
		isRespawned = true;
		Screen.showCursor = false;
		
		ChangeMapScript C = ZoneMap.GetComponent<ChangeMapScript>();
		C.SetFee(F);
		
	}
	
	private void CalcMouse()
	{
		Vector3 M = Input.mousePosition;
		// For example, with MinValueToPlay 20, twenty frames are needed with the cursor above minY
		// and higher than the frame before. Frames below minY count nothing but still update
		// oldMp.
		if(M.y > minY)
		{
			if(oldMp.y < M.y)
			{
				ActualValueOfMouse ++;
			}
			// ShowFee sets isRespawned, so Update stops calling CalcMouse and the fairy is
			// released only once.
			if(ActualValueOfMouse >= MinValueToPlay)
			{
				ShowFee();
			}
		}
		
		oldMp = M;
	}
	
	private void Update()
	{
		if(isActive && !isRespawned)
		{
			CalcMouse();
		}
	}
}
