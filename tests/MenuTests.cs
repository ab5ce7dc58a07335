/*
 * Checks the menu scene: which buttons and dialogs show after each click or key, the sound toggle
 * and its pref, the share sheet, quitting, and the camera that moves while no dialog is open. Run
 * restarts the app through Host before its commands, while Do carries on from the current state,
 * so a test can assert between steps. LevelTests uses these helpers too.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static state (prefs, time scale, scores), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	static readonly string[] Menu = { "SideBar", "Title", "HelpBT", "SoundBT", "ShareBT", "PlayBT" };

	/// <summary>Starts the game afresh and runs the commands; gives all that was printed.</summary>
	internal static string Run(params string[] lines)
	{
		// Host.Start's output is kept, so lines printed by the first load are part of the result.
		return Host.Start() + Do(lines);
	}

	/// <summary>
	/// Each command's printed lines are joined in order, so tests can search for a line anywhere in
	/// the result.
	/// </summary>
	internal static string Do(params string[] lines) { return string.Concat(lines.Select(Host.Do)); }

	internal static float CameraZ() { return Host.Named("Camera").transform.position.z; }

	static void MenuShown(bool shown)
	{
		Assert.All(Menu, name => Assert.Equal(shown, Host.Shown(name)));
	}

	[Fact]
	public void MenuOpensWithSoundOnAndTheCameraMoving()
	{
		Run("wait 1");
		MenuShown(true);
		Assert.False(Host.Shown("SoundOFFBT") || Host.Shown("levelDialogBox") || Host.Shown("QuitDB") || Host.Shown("HelpScreen"));
		Assert.False(Host.Shown("Lock2Locked") || Host.Shown("Level2Button") || Host.Shown("Lock3Locked") || Host.Shown("Level3Button"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		// After a second of waiting, the camera has moved about 5.1 units along z.
		Assert.Equal(5.1, CameraZ(), 2);
	}

	[Fact]
	public void MenuReopensMutedWhenSoundWasTurnedOff()
	{
		Run("click SoundBT", "wait 0.2", "click PlayBT", "wait 0.1", "click Level1Button",
			"key escape", "wait 0.2", "click Resume");
		Assert.Equal(0, AudioListener.volume);
		// Hitting a civilian ends the game, and the game over dialog's Menu button goes back to
		// the menu.
		Do("hit Rocket Civilian", "click Menu");
		// DummyScene is the menu scene's name.
		Assert.Equal("DummyScene", Application.loadedLevelName);
		Assert.True(Host.Shown("SoundOFFBT"));
		Assert.False(Host.Shown("SoundBT"));
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void LevelDialogShowsLocksAndEscapeBringsTheMenuBack()
	{
		Run("click PlayBT", "wait 0.08");
		Assert.True(Host.Shown("levelDialogBox") && Host.Shown("Level1Button") && Host.Shown("Lock2Locked") && Host.Shown("Lock3Locked"));
		Assert.False(Host.Shown("Level2Button") || Host.Shown("Level3Button") || Host.Shown("PlayBT") || Host.Shown("Title"));
		var z = CameraZ();
		Do("wait 1");
		// While the level dialog is open, the camera speed is held at 0, so z stays fixed.
		Assert.Equal(z, CameraZ());
		Do("key escape", "wait 0.1");
		MenuShown(true);
		Assert.False(Host.Shown("levelDialogBox"));
		Do("wait 1");
		Assert.Equal(z + 5.1, CameraZ(), 2);
	}

	[Fact]
	public void SoundTurnsOffAndOnWithThePref()
	{
		// The click sounds at volume 1 before the sound goes off. The pref reads 0 for a short
		// time and 1 once muted, so 1 means off.
		Assert.Contains("play click at volume 1", Run("click SoundBT", "wait 0.08"));
		Assert.True(Host.Shown("SoundOFFBT"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Do("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(0, AudioListener.volume);
		// With the sound off, the background music object is no longer found.
		Assert.Null(GameObject.Find("bckMusic"));
		Assert.DoesNotContain("play click", Do("click SoundOFFBT", "wait 0.18"));
		Assert.True(Host.Shown("SoundBT"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1, AudioListener.volume);
		Assert.NotNull(GameObject.Find("bckMusic"));
	}

	[Fact]
	public void ButtonClicksAreMutedWhileSoundIsOff()
	{
		Run("click SoundBT", "wait 0.2");
		// Once muted, the button sound player's volume is 0, so a click plays nothing.
		Assert.DoesNotContain("play click", Do("click ShareBT"));
		Assert.Equal(0, Host.Named("ButtonSoundPlayer").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void HelpHidesTheMenuAndClosingItBringsTheMenuBack()
	{
		Run("click HelpBT", "wait 0.08");
		Assert.True(Host.Shown("HelpScreen"));
		MenuShown(false);
		Assert.False(Host.Shown("SoundOFFBT"));
		Do("click Close", "wait 0.08");
		Assert.False(Host.Shown("HelpScreen"));
		MenuShown(true);
	}

	[Fact]
	public void ShareHandsTheStoreAddressToTheShareSheet()
	{
		var shown = Run("click ShareBT");
		// Exactly one printed share line must carry the store address.
		Assert.Contains("https://play.google.com/store/apps/details?id=", shown.Split('\n').Single(l => l.StartsWith("  share ")));
		Assert.Contains("play click", shown);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogThatCanBeLeftOrQuit()
	{
		Run();
		// Before escape, the quit dialog's buttons are hidden, so clicking Yes only reports that
		// no such button is shown.
		Assert.Equal("no button Yes is shown\n", Do("click Yes"));
		Do("key escape", "wait 0.08");
		Assert.True(Host.Shown("QuitDB") && Host.Shown("Yes") && Host.Shown("No"));
		MenuShown(false);
		Do("key escape", "wait 0.1");
		MenuShown(true);
		Do("key escape", "wait 0.1", "click No", "wait 0.1");
		MenuShown(true);
		Assert.False(Host.Shown("QuitDB"));
		Assert.EndsWith("quit\n", Do("key escape", "wait 0.1", "click Yes"));
		Assert.True(Player.quit);
	}

	[Fact]
	public void LevelButtonLoadsLevel1AndMenuLoadsTheMenu()
	{
		Run("click PlayBT", "wait 0.1", "click Level1Button");
		Assert.Equal("Level1", Application.loadedLevelName);
		Do("key escape", "wait 0.2", "click Menu");
		Assert.Equal("DummyScene", Application.loadedLevelName);
		MenuShown(true);
	}

	[Fact]
	public void DialogBoxSelectorShowsTheLevelDialogAtOnce()
	{
		Run();
		Assert.False(Host.Shown("levelDialogBox"));
		// The dialog shows without waiting a frame; the sidebar hides at once, while the title
		// stays for now.
		Do("click PlayBT");
		Assert.True(Host.Shown("levelDialogBox"));
		Assert.False(Host.Shown("SideBar"));
		Assert.True(Host.Shown("Title"));
	}
}
