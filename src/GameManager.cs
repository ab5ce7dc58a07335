/*
 * Drives the main menu: each screen (menu, level dialog, help, quit dialog) is a set of
 * GameObjects switched with SetActive, and most button handlers play the click sound and then
 * schedule the matching show or hide method with a 0.1 s Invoke. The int flags MainScreen,
 * LevelDialogActive and QuitDialogActive record which screen Escape acts on, and each handler that
 * writes them leaves exactly one at 1. Saved state comes from PlayerPrefs: "sound" (0 on, 1 muted)
 * picks the visible sound button and the listener volume, while "level1cleared" and
 * "level2cleared", written by the level managers, unlock levels 2 and 3 in the level dialog.
 * transCam.speed is 0 while that dialog is shown and 5 otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
    public GameObject bckMusic;
    public GameObject levelDialogBox;
    public GameObject Lock2Locked;
    public GameObject Lock3Locked;
    public GameObject Level2Button;
    public GameObject Level3Button;
    /// <summary>
    /// Escape flags: 1 marks the screen Escape currently acts on, and the menu starts as that
    /// screen.
    /// </summary>
    internal int MainScreen = 1;
    internal int Sound = 1;
    public GameObject SideBar;
    public GameObject Title;
    public GameObject HelpBT;
    public GameObject SoundBT;
    public GameObject ShareBT;
    public GameObject PlayBT;
    public GameObject SoundOFFBT;
    public GameObject QuitDB;
    public GameObject HelpScreen;
    /// <summary>
    /// Every click in this class goes through this player, so it obeys the same "sound" setting.
    /// </summary>
    public ButtonSound ButtonSoundPlayer;
    internal int LevelDialogActive;
    internal int QuitDialogActive;
    internal int Playing;
    internal bool isPause;

    public virtual void Start()
    {
        // Code to execute when the scene loads.
        Time.timeScale = 1;
        // The 5 here is the value hideDialogBox restores and showDialogBox replaces with 0 while
        // the level dialog is open.
        transCam.speed = 5;
        SideBar.SetActive(true);
        Title.SetActive(true);
        HelpBT.SetActive(true);
        ShareBT.SetActive(true);
        PlayBT.SetActive(true);
        // A missing "sound" key reads as 0, so a first run shows SoundBT at full volume; a value
        // other than 0 or 1 matches neither branch and leaves both buttons as the scene has them.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            SoundBT.SetActive(false);
            SoundOFFBT.SetActive(true);
            AudioListener.volume = 0;
        }
        else if (PlayerPrefs.GetInt("sound") == 0)
        {
            SoundBT.SetActive(true);
            SoundOFFBT.SetActive(false);
            AudioListener.volume = 1;
        }
        levelDialogBox.SetActive(false);
        QuitDB.SetActive(false);
        HelpScreen.SetActive(false);
        // Both branches hide the level 2 and 3 buttons and locks; showDialogBox decides which ones to
        // show when the level dialog opens.
        if (PlayerPrefs.GetInt("level1cleared") == 0)
        {
            Lock2Locked.SetActive(false);
            Level2Button.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("level1cleared") == 1)
        {
            Lock2Locked.SetActive(false);
            Level2Button.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level2cleared") == 0)
        {
            Lock3Locked.SetActive(false);
            Level3Button.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("level2cleared") == 1)
        {
            Lock3Locked.SetActive(false);
            Level3Button.SetActive(false);
        }
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            // Escape is checked against the flags in order: on the menu it opens the quit dialog,
            // in the level dialog it closes it, and in the quit dialog it dismisses it.
            if (MainScreen == 1)
            {
                print("Esc pressed on main screen");
                // ESCpre runs 0.1 s later, but the flags change now, so a second Escape in that
                // gap already reaches DontQuit; ESCpre then fires first and showMainMenu follows
                // it.
                Invoke("ESCpre", 0.1f);
                LevelDialogActive = 0;
                MainScreen = 0;
                QuitDialogActive = 1;
            }
            else if (LevelDialogActive == 1)
            {
                disableDialogBox();
            }
            else if (QuitDialogActive == 1)
            {
                DontQuit();
            }
        }
    }

    public virtual void shareBT()
    {
        SocialNetworks.ShareURL("Commando Military Shooter", "https://play.google.com/store/apps/details?id=com.example.commando.military.shooter");
        ButtonSoundPlayer.playButtonSound();
    }

    public virtual void showHelpScreen()
    {
        // Reached through openHelpScreen's Invoke and changes no flags, so MainScreen stays 1 and
        // Escape from help opens the quit dialog, whose ESCpre also hides HelpScreen.
        HelpScreen.SetActive(true);
        ButtonSoundPlayer.playButtonSound();
        SideBar.SetActive(false);
        Title.SetActive(false);
        HelpBT.SetActive(false);
        SoundBT.SetActive(false);
        ShareBT.SetActive(false);
        PlayBT.SetActive(false);
        SoundOFFBT.SetActive(false);
        levelDialogBox.SetActive(false);
        Lock2Locked.SetActive(false);
        Lock3Locked.SetActive(false);
        Level2Button.SetActive(false);
        Level3Button.SetActive(false);
        QuitDB.SetActive(false);
    }

    /// <summary>
    /// Help opens after 0.1 s; showHelpScreen hides every menu element, including both sound buttons.
    /// </summary>
    public virtual void openHelpScreen()
    {
        Invoke("showHelpScreen", 0.1f);
    }

    public virtual void closeHelpScreen()
    {
        // Help hides at once, and the menu items reappear 0.1 s later when showMainMenu runs.
        HelpScreen.SetActive(false);
        ButtonSoundPlayer.playButtonSound();
        Invoke("showMainMenu", 0.1f);
    }

    public virtual void ESCpre()
    {
        // Leaves QuitDB as the only menu element shown; it writes no flags, since Update has
        // already set them.
        SideBar.SetActive(false);
        Title.SetActive(false);
        HelpBT.SetActive(false);
        SoundBT.SetActive(false);
        ShareBT.SetActive(false);
        PlayBT.SetActive(false);
        SoundOFFBT.SetActive(false);
        levelDialogBox.SetActive(false);
        Lock2Locked.SetActive(false);
        Lock3Locked.SetActive(false);
        Level2Button.SetActive(false);
        Level3Button.SetActive(false);
        HelpScreen.SetActive(false);
        QuitDB.SetActive(true);
    }

    public virtual void Quit()
    {
        ButtonSoundPlayer.playButtonSound();
        // Application.Quit is ignored when running in the editor.
        Application.Quit();
    }

    public virtual void DontQuit()
    {
        ButtonSoundPlayer.playButtonSound();
        // showMainMenu restores the menu and picks the sound button by the same "sound" rule as Start.
        Invoke("showMainMenu", 0.1f);
        LevelDialogActive = 0;
        MainScreen = 1;
        QuitDialogActive = 0;
    }

    public virtual void showMainMenu()
    {
        SideBar.SetActive(true);
        Title.SetActive(true);
        HelpBT.SetActive(true);
        ShareBT.SetActive(true);
        PlayBT.SetActive(true);
        // Unlike Start, this leaves AudioListener.volume alone; only Start, musicOn and musicOff
        // set it here.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            SoundBT.SetActive(false);
            SoundOFFBT.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("sound") == 0)
        {
            SoundBT.SetActive(true);
            SoundOFFBT.SetActive(false);
        }
        levelDialogBox.SetActive(false);
        Lock2Locked.SetActive(false);
        Lock3Locked.SetActive(false);
        Level2Button.SetActive(false);
        Level3Button.SetActive(false);
        QuitDB.SetActive(false);
        HelpScreen.SetActive(false);
    }

    /// <summary>
    /// Returns to the main-menu state; hideDialogBox puts transCam.speed back to 5, the value Start
    /// sets.
    /// </summary>
    public virtual void disableDialogBox()
    {
        ButtonSoundPlayer.playButtonSound();
        Invoke("hideDialogBox", 0.1f);
        // The flags change now rather than in hideDialogBox, so Escape during the 0.1 s delay is
        // already routed as on the main menu.
        LevelDialogActive = 0;
        MainScreen = 1;
        QuitDialogActive = 0;
    }

    public virtual void enableDialogBox()
    {
        ButtonSoundPlayer.playButtonSound();
        Invoke("showDialogBox", 0.1f);
        // LevelDialogActive is 1 before showDialogBox runs, so Escape within the 0.1 s delay
        // schedules hideDialogBox straight away.
        LevelDialogActive = 1;
        MainScreen = 0;
        QuitDialogActive = 0;
    }

    public virtual void hideDialogBox()
    {
        levelDialogBox.SetActive(false);
        transCam.speed = 5;
        SideBar.SetActive(true);
        Title.SetActive(true);
        HelpBT.SetActive(true);
        ShareBT.SetActive(true);
        PlayBT.SetActive(true);
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            SoundBT.SetActive(false);
            SoundOFFBT.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("sound") == 0)
        {
            SoundBT.SetActive(true);
            SoundOFFBT.SetActive(false);
        }
        Level2Button.SetActive(false);
        Level3Button.SetActive(false);
        Lock2Locked.SetActive(false);
        Lock3Locked.SetActive(false);
        QuitDB.SetActive(false);
        HelpScreen.SetActive(false);
    }

    public virtual void showDialogBox()
    {
        levelDialogBox.SetActive(true);
        transCam.speed = 0;
        SideBar.SetActive(false);
        Title.SetActive(false);
        HelpBT.SetActive(false);
        SoundBT.SetActive(false);
        ShareBT.SetActive(false);
        PlayBT.SetActive(false);
        SoundOFFBT.SetActive(false);
        QuitDB.SetActive(false);
        HelpScreen.SetActive(false);
        // For each flag, 0 (also when the key is unset) shows the lock and hides the level button,
        // and 1 swaps them; any other value leaves both as they were, which Start and
        // hideDialogBox make hidden.
        if (PlayerPrefs.GetInt("level1cleared") == 0)
        {
            Lock2Locked.SetActive(true);
            Level2Button.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("level1cleared") == 1)
        {
            Lock2Locked.SetActive(false);
            Level2Button.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level2cleared") == 0)
        {
            Lock3Locked.SetActive(true);
            Level3Button.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("level2cleared") == 1)
        {
            Lock3Locked.SetActive(false);
            Level3Button.SetActive(true);
        }
    }

    /// <summary>
    /// The pref and listener volume change only after two 0.1 s delays, through switchSoundOff and
    /// then musicOff, so this click still plays.
    /// </summary>
    public virtual void disableSound()
    {
        Invoke("switchSoundOff", 0.1f);
        ButtonSoundPlayer.playButtonSound();
    }

    public virtual void enableSound()
    {
        Invoke("switchSoundOn", 0.1f);
        // playButtonSound still reads "sound" as 1 at this point, so the enable press plays no
        // click; the pref only turns to 0 in musicOn, about 0.2 s later.
        ButtonSoundPlayer.playButtonSound();
    }

    public virtual void switchSoundOff()
    {
        SoundBT.SetActive(false);
        SoundOFFBT.SetActive(true);
        Invoke("musicOff", 0.1f);
    }

    public virtual void switchSoundOn()
    {
        SoundBT.SetActive(true);
        SoundOFFBT.SetActive(false);
        Invoke("musicOn", 0.1f);
    }

    public virtual void musicOn()
    {
        // Writing 0 makes ButtonSound and every later menu rebuild treat sound as on.
        bckMusic.SetActive(true);
        PlayerPrefs.SetInt("sound", 0);
        AudioListener.volume = 1;
    }

    /// <summary>
    /// Writes 1 as the muted value; Start, showMainMenu, hideDialogBox and ButtonSound all read it that
    /// way.
    /// </summary>
    public virtual void musicOff()
    {
        bckMusic.SetActive(false);
        PlayerPrefs.SetInt("sound", 1);
        // AudioListener.volume is global, so this silences every source in the scene, not only
        // bckMusic.
        AudioListener.volume = 0;
    }

    public virtual void loadLevel1()
    {
        // Each name passed to LoadLevel has to be a scene in the build settings; the level
        // managers load the same three names.
        Application.LoadLevel("Level1");
        ButtonSoundPlayer.playButtonSound();
    }

    public virtual void loadLevel2()
    {
        Application.LoadLevel("Level2");
        ButtonSoundPlayer.playButtonSound();
    }

    public virtual void loadLevel3()
    {
        Application.LoadLevel("Level3");
        ButtonSoundPlayer.playButtonSound();
    }

    public virtual void loadMenu()
    {
        // The level managers' menu button loads this same scene name.
        Application.LoadLevel("DummyScene");
        ButtonSoundPlayer.playButtonSound();
    }

    public virtual void Main()
    {
    }
}
