/*
 * Runs the in-level HUD and its dialogs: each frame Update reacts to a static game-over flag,
 * compares wall2Coll.SCORE with a per-scene target, and routes Escape by int flags. Pause, game
 * over and mission complete each show their panel and then set Time.timeScale to 0 through delayed
 * Invokes, while UnPause cancels a pending freeze, restores time and schedules the HUD's return.
 * Clearing Level1 or Level2 saves level1cleared or level2cleared, which the menu's GameManager
 * reads to unlock the next level. Ads are shown with the pause and end dialogs and hidden at
 * start, on resume and before each scene load.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManagerLEVE1 : MonoBehaviour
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
    /// <summary>
    /// PlayScreen 1 means the HUD is live and Escape pauses; the dialog methods set the other
    /// flags.
    /// </summary>
    internal int PlayScreen = 1;
    internal int GameOverDBox;
    internal int PauseDBox;
    internal int QuitDialogActive;
    internal int MissionComBox;
    internal int Playing;
    internal bool isPause;
    internal bool canOpen = true;

    public virtual void Start()
    {
        // Clears any banner or interstitial left over from the previous scene, since the pause and
        // end dialogs show them before a load can happen.
        AdsManager.SharedObject().HideBanner();
        AdsManager.SharedObject().HideAdmobInterstitial();
        // Time.timeScale is global and outlives a scene load, so it may still be 0 from a freeze
        // in the scene that loaded this one.
        Time.timeScale = 1;
        // A "sound" value of 1 mutes the listener; a missing key reads as 0 and plays at full
        // volume.
        AudioListener.volume = PlayerPrefs.GetInt("sound") == 1 ? 0 : 1;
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

    public virtual void Update()
    {
        // The static flag is cleared right after the game over starts, so one raise of it triggers
        // one game over.
        if (explosionOnRocketFire.CIVILIAN_VEHICLE_DESTROYED)
        {
            enemyVehicleEntered();
            explosionOnRocketFire.CIVILIAN_VEHICLE_DESTROYED = false;
        }
        // A clear needs the score to reach the target: 30000, 32000 or 57000 by scene; hits in one
        // frame can pass it.
        // canOpen stops it firing again until the scene reloads.
        if (Application.loadedLevelName == "Level1" && wall2Coll.SCORE >= 30000 && canOpen)
        {
            print("Level1 Cleared");
            missionCompleted();
            canOpen = false;
            // showDialogBox in the menu reads this key to swap Lock2Locked for Level2Button.
            PlayerPrefs.SetInt("level1cleared", 1);
        }
        else if (Application.loadedLevelName == "Level2" && wall2Coll.SCORE >= 32000 && canOpen)
        {
            print("Level2 Cleared");
            missionCompleted();
            canOpen = false;
            PlayerPrefs.SetInt("level2cleared", 1);
        }
        else if (Application.loadedLevelName == "Level3" && wall2Coll.SCORE >= 57000 && canOpen)
        {
            print("Level3 Cleared");
            missionCompleted();
            // No key is written for Level3, because the menu only has locks for levels 2 and 3.
            canOpen = false;
        }
        if (Input.GetKeyDown("escape"))
        {
            // During play Escape pauses, in the pause dialog it resumes, and on game over it only
            // logs; after a mission clear all flags are 0, so it does nothing.
            if (PlayScreen == 1)
            {
                print("Esc pressed on Level1 screen");
                pause();
                PlayScreen = 0;
                GameOverDBox = 0;
                PauseDBox = 1;
                QuitDialogActive = 0;
            }
            else if (QuitDialogActive == 1)
            {
                DontQuit();
            }
            else if (PauseDBox == 1)
            {
                UnPause();
            }
            else if (GameOverDBox == 1)
            {
                print("DNT");
            }
        }
    }

    public virtual void missionCompleted()
    {
        AdsManager.SharedObject().ShowBanner();
        AdsManager.SharedObject().ShowAdmobInterstitial();
        // ShowMissionCompleteDialog shows the panel at 0.5 s, before time freezes at 1.0 s; Invoke
        // runs on scaled time, so nothing still pending fires after the freeze.
        Invoke("FreezeTime", 1.0f);
        Invoke("ShowMissionCompleteDialog", 0.5f);
        // All flags go to 0 at once, so Escape is ignored from the clear onward, even before the
        // panel appears at 0.5 s.
        PlayScreen = 0;
        GameOverDBox = 0;
        PauseDBox = 0;
        QuitDialogActive = 0;
    }

    public virtual void ShowMissionCompleteDialog()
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

    public virtual void ESCpre()
    {
        // Shows QuitDB alone over a hidden HUD; it writes no flags and leaves the time scale
        // unchanged.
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

    public virtual void Quit()
    {
        Application.Quit();
    }

    public virtual void DontQuit()
    {
        // UnPause restores time, volume and the HUD, and sets the same flag values that follow.
        UnPause();
        PlayScreen = 1;
        GameOverDBox = 0;
        PauseDBox = 0;
        QuitDialogActive = 0;
    }

    public virtual void ShowMainHud()
    {
        // Brings the HUD back at once, whereas UnPause brings it back through RestoreHud after a
        // 0.1 s delay.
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

    public virtual void enemyVehicleEntered()
    {
        AdsManager.SharedObject().ShowBanner();
        print("enemy");
        // The panel shows and the HUD hides in this same call, but FreezeTime waits 0.2 s of
        // scaled time.
        GameOverDB.SetActive(true);
        PlayScreen = 0;
        GameOverDBox = 1;
        PauseDBox = 0;
        QuitDialogActive = 0;
        Invoke("FreezeTime", 0.2f);
        PauseBT.SetActive(false);
        ScoreField.SetActive(false);
        CrossHair.SetActive(false);
        FireButton.SetActive(false);
        PauseDialogBox.SetActive(false);
        RocketCountBox.SetActive(false);
        // wall1Coll.ENE_VEH_COUNT is static and keeps its value across scene loads unless it is
        // reset here.
        wall1Coll.ENE_VEH_COUNT = 0;
    }

    public virtual void pause()
    {
        AdsManager.SharedObject().ShowBanner();
        AdsManager.SharedObject().ShowAdmobInterstitial();
        // The listener is silenced for the whole pause; UnPause restores it from the "sound"
        // setting rather than to 1.
        AudioListener.volume = 0;
        // ShowPauseDialog at 0.1 s must come before the freeze at 0.2 s, because a scaled-time Invoke
        // does not fire at time scale 0.
        Invoke("FreezeTime", 0.2f);
        Invoke("ShowPauseDialog", 0.1f);
        PlayScreen = 0;
        GameOverDBox = 0;
        PauseDBox = 1;
        QuitDialogActive = 0;
    }

    public virtual void FreezeTime()
    {
        // At 0, Time.deltaTime is 0 and scaled Invokes stop, but Update and OnGUI still run, so
        // Escape keeps working.
        Time.timeScale = 0;
    }

    public virtual void ShowPauseDialog()
    {
        PauseBT.SetActive(false);
        ScoreField.SetActive(false);
        CrossHair.SetActive(false);
        FireButton.SetActive(false);
        GameOverDB.SetActive(false);
        RocketCountBox.SetActive(false);
        PauseDialogBox.SetActive(true);
        QuitDB.SetActive(false);
        MissionComDB.SetActive(false);
    }

    public virtual void UnPause()
    {
        AdsManager.SharedObject().HideBanner();
        AdsManager.SharedObject().HideAdmobInterstitial();
        AudioListener.volume = PlayerPrefs.GetInt("sound") == 1 ? 0 : 1;
        // A freeze still pending from pause must not fire after the resume.
        CancelInvoke("FreezeTime");
        // Time scale goes back to 1 before RestoreHud is scheduled, or the 0.1 s Invoke would never
        // fire.
        Time.timeScale = 1;
        // For 0.1 s after resuming, the pause panel stays up while time already runs, until
        // RestoreHud swaps it for the HUD.
        Invoke("RestoreHud", 0.1f);
        PlayScreen = 1;
        GameOverDBox = 0;
        PauseDBox = 0;
        QuitDialogActive = 0;
    }

    public virtual void RestoreHud()
    {
        PauseBT.SetActive(true);
        ScoreField.SetActive(true);
        CrossHair.SetActive(true);
        FireButton.SetActive(true);
        GameOverDB.SetActive(false);
        RocketCountBox.SetActive(true);
        PauseDialogBox.SetActive(false);
        QuitDB.SetActive(false);
        MissionComDB.SetActive(false);
    }

    public virtual void loadLevel1()
    {
        // The time scale is not reset here; the next level's Start sets it back to 1 and hides the
        // ads again.
        AdsManager.SharedObject().HideBanner();
        AdsManager.SharedObject().HideAdmobInterstitial();
        Application.LoadLevel("Level1");
    }

    public virtual void loadLevel2()
    {
        AdsManager.SharedObject().HideBanner();
        AdsManager.SharedObject().HideAdmobInterstitial();
        Application.LoadLevel("Level2");
    }

    public virtual void loadLevel3()
    {
        AdsManager.SharedObject().HideBanner();
        AdsManager.SharedObject().HideAdmobInterstitial();
        Application.LoadLevel("Level3");
    }

    public virtual void loadMenu()
    {
        AdsManager.SharedObject().HideBanner();
        AdsManager.SharedObject().HideAdmobInterstitial();
        // GameManager.Start and the level managers' Start each set the time scale back to 1 in the
        // next scene.
        Application.LoadLevel("DummyScene");
    }

    public virtual void Main()
    {
    }
}
