using UnityEngine;

/// <summary>
/// Drives one level scene: HUD visibility, pause, back button, game over and mission complete,
/// tracked through the PlayScreen, GameOverDBox, PauseDBox and QuitDialogActive flags.
/// </summary>
[System.Serializable]
public class GameManagerLEVE3 : MonoBehaviour
{
	public GameObject PauseBT;
	public GameObject PauseDialogBox;
	public GameObject ScoreField;
	public GameObject CrossHair;
	public GameObject FireButton;
	public GameObject GameOverDB;
	public GameObject RocketCountBox;
	public GameObject QuitDB;
	public GameObject MissionComDB;
	public GameObject backGrSound;
	
	internal int PlayScreen = 1;
	internal int GameOverDBox;
	internal int PauseDBox;
	internal int QuitDialogActive;
	internal int MissionComBox;
	internal int Playing;

	internal bool isPause;
	internal bool canOpen=true;
	
	void  Start ()
	{
		//for admob banner controller
		AdsManager.SharedObject().HideBanner();
		//admob
		AdsManager.SharedObject().HideAdmobInterstitial();
		// A previous scene may have left time frozen at zero and the listener muted by a pause, so
		// the level restarts both explicitly.
		Time.timeScale=1;
		AudioListener.volume = PlayerPrefs.GetInt("sound")==1 ? 0 : 1;
		PlayerPrefs.SetInt("pause",0);
		PauseBT.SetActive(true);
		ScoreField.SetActive(true);
		CrossHair.SetActive(true);
		FireButton.SetActive(true);
		RocketCountBox.SetActive(true);
		PauseDialogBox.SetActive(false);
		GameOverDB.SetActive(false);
		QuitDB.SetActive(false);
		MissionComDB.SetActive(false);
	}
	
	void  Update ()
	{
		// The flag is static and set by the rocket on impact; clearing it here makes the game over
		// run once per civilian hit.
		if(explosionOnRocketFire.CIVILIAN_VEHICLE_DESTROYED)
		{
			enemyVehicleEntered();
			explosionOnRocketFire.CIVILIAN_VEHICLE_DESTROYED=false;

		}
		//Level 1 is cleared when the score reaches 30000
		if(Application.loadedLevelName=="Level1" &&  wall2Coll.SCORE >= 30000 && canOpen)
		{
			print("Level1 Cleared");
			missionCompleted();	
			canOpen=false;
			PlayerPrefs.SetInt("level1cleared",1);
		}
		//Level 2 is cleared when the score reaches 32000
		else if(Application.loadedLevelName=="Level2" && wall2Coll.SCORE >= 32000 && canOpen)
		{
			print("Level2 Cleared");
			missionCompleted();	
			canOpen=false;
			PlayerPrefs.SetInt("level2cleared",1);
		}
		//Level 3 is cleared when the score reaches 57000
		else if(Application.loadedLevelName=="Level3" && wall2Coll.SCORE >= 57000 && canOpen)
		{
			print("Level3 Cleared");
			missionCompleted();
			canOpen=false;
		}
		//if the back mobile device button is pressed
		if (Input.GetKeyDown("escape"))
		{
			// Back is handled in priority order: playing pauses, then the quit dialog, then the
			// pause dialog; game over and mission complete ignore it.
			if (PlayScreen==1)
			{		
				print("Esc pressed on Level1 screen");
				pause();
				PlayScreen = 0;
				GameOverDBox = 0;
				PauseDBox = 1;
				QuitDialogActive = 0;
			}
			else if (QuitDialogActive==1)
			{		
				DontQuit();
			}
			else if (PauseDBox==1)
			{		
				UnPause();
			}
			else if (GameOverDBox==1)
			{		
				print("DNT");
			}
			else
			{		
				print("Commmpleeetteedd");
			}
		}
	}
	
	void missionCompleted()
	{
		//for admob banner controller
		AdsManager.SharedObject().ShowBanner();
		//admob
		AdsManager.SharedObject().ShowAdmobInterstitial();
		
		// The dialog appears at 0.5 s and time freezes at 1 s; Invoke counts scaled time, so the
		// freeze must come after the dialog.
		Invoke("FreezeTime",1);
		Invoke("ShowMissionCompleteDialog",0.5f);
		//this block is added if one move to another screen
		PlayScreen = 0;
		GameOverDBox = 0;
		PauseDBox = 0;
		QuitDialogActive = 0;
	}
	void ShowMissionCompleteDialog()
	{
		PauseBT.SetActive(false);
		ScoreField.SetActive(false);
		CrossHair.SetActive(false);
		FireButton.SetActive(false);
		RocketCountBox.SetActive(false);
		PauseDialogBox.SetActive(false);
		GameOverDB.SetActive(false);
		QuitDB.SetActive(false);
		MissionComDB.SetActive(true);
	}
	void ESCpre()
	{
		PauseBT.SetActive(false);
		ScoreField.SetActive(false);
		CrossHair.SetActive(false);
		FireButton.SetActive(false);
		RocketCountBox.SetActive(false);
		PauseDialogBox.SetActive(false);
		GameOverDB.SetActive(false);
		QuitDB.SetActive(true);
		MissionComDB.SetActive(false);
	}
	void  Quit ()
	{	
		Application.Quit();
	}
	
	void  DontQuit ()
	{
		UnPause();
		PlayScreen = 1;
		GameOverDBox = 0;
		PauseDBox = 0;
		QuitDialogActive = 0;

	}
	void  ShowMainHud ()
	{
			PauseBT.SetActive(true);
			ScoreField.SetActive(true);
			CrossHair.SetActive(true);
			FireButton.SetActive(true);
			RocketCountBox.SetActive(true);
			PauseDialogBox.SetActive(false);
			GameOverDB.SetActive(false);
			QuitDB.SetActive(false);
			MissionComDB.SetActive(false);
	}
	
	void enemyVehicleEntered()
	{	
		//for admob banner controller
		AdsManager.SharedObject().ShowBanner();
		print ("enemy");
		//show game over dialogbox
		GameOverDB.SetActive(true);
		//this block is added if one move to another screen
		PlayScreen = 0;
		GameOverDBox = 1;
		PauseDBox = 0;
		QuitDialogActive = 0;
		// Time stops 0.2 s later, letting the explosion start before the freeze.
		Invoke("FreezeTime" , 0.2f);
		PauseBT.SetActive(false);
		ScoreField.SetActive(false);
		CrossHair.SetActive(false);
		FireButton.SetActive(false);
		PauseDialogBox.SetActive(false);
		RocketCountBox.SetActive(false);
		// Resets the shared enemy counter so the next run starts from zero.
		wall1Coll.ENE_VEH_COUNT=0;
	}
	
	void  pause (){
		
		//for admob banner controller
		AdsManager.SharedObject().ShowBanner();
		//admob
		AdsManager.SharedObject().ShowAdmobInterstitial();
		// Mutes all audio while paused; UnPause restores the volume the "sound" pref gives.
		AudioListener.volume = 0;
		Invoke("FreezeTime" , 0.2f);
		// ShowPauseDialog at 0.1 s runs before the freeze at 0.2 s; an Invoke pending once timeScale is
		// zero would not fire.
		Invoke("ShowPauseDialog" , 0.1f);

		PlayScreen = 0;
		GameOverDBox = 0;
		PauseDBox = 1;
		QuitDialogActive = 0;
	}
	/// <summary>
	/// Only freezes time; UnPause sets it back to 1.
	/// </summary>
	void  FreezeTime (){
		Time.timeScale = 0;
	}
	
	void  ShowPauseDialog (){
		PauseBT.SetActive(false);
		ScoreField.SetActive(false);
		CrossHair.SetActive(false);
		FireButton.SetActive(false);
		RocketCountBox.SetActive(false);
		PauseDialogBox.SetActive(true);
		QuitDB.SetActive(false);
		MissionComDB.SetActive(false);
	}
	
	void  UnPause ()
	{
		AdsManager.SharedObject().HideBanner();
		//admob
		AdsManager.SharedObject().HideAdmobInterstitial();
		AudioListener.volume = PlayerPrefs.GetInt("sound")==1 ? 0 : 1;
		// A freeze still pending from pause must not fire after the resume.
		CancelInvoke("FreezeTime");
		// Time must resume before RestoreHud is scheduled, or the 0.1 s delay would never elapse.
		Time.timeScale = 1;
		Invoke("RestoreHud" , 0.1f);
		PlayScreen = 1;
		GameOverDBox = 0;
		PauseDBox = 0;
		QuitDialogActive = 0;	
	}
	void  RestoreHud ()
	{
			PauseBT.SetActive(true);
			ScoreField.SetActive(true);
			CrossHair.SetActive(true);
			FireButton.SetActive(true);
			RocketCountBox.SetActive(true);
			PauseDialogBox.SetActive(false);
			QuitDB.SetActive(false);
			MissionComDB.SetActive(false);
	}
	public void  loadLevel1 (){
		//for admob banner controller
		AdsManager.SharedObject().HideBanner();
		//admob
		AdsManager.SharedObject().HideAdmobInterstitial();
		Application.LoadLevel("Level1");
	}
	public void  loadLevel2 (){
		//for admob banner controller
		AdsManager.SharedObject().HideBanner();
		//admob
		AdsManager.SharedObject().HideAdmobInterstitial();
		Application.LoadLevel("Level2");
	}
	public void  loadLevel3 (){
		//for admob banner controller
		AdsManager.SharedObject().HideBanner();
		//admob
		AdsManager.SharedObject().HideAdmobInterstitial();
		Application.LoadLevel("Level3");
	}
	public void loadMenu()
	{
		//for admob banner controller
		AdsManager.SharedObject().HideBanner();
		//admob
		AdsManager.SharedObject().HideAdmobInterstitial();
		Application.LoadLevel("DummyScene");
	}
}
