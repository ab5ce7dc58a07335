/*
 * Drives the three levels through the menu and checks what the player would see: the HUD, dialogs,
 * ads, score, time scale, sound, and the timed removal of rockets, enemies, shells and explosions.
 * Each helper starts from a fresh run or from the menu, so every test opens a level through the
 * same clicks. The wait amounts are chosen to land just before and just after a timer, with 0.02
 * being one Player.Step at time scale 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

public class LevelTests
{
	/// <summary>
	/// Objects that a level shows while play runs; a dialog hides every one of them.
	/// </summary>
	static readonly string[] Hud = { "PauseBT", "Score", "CrossHair", "FireButton", "RocketCountBox" };
	static readonly string[] Dialogs = { "PauseDialogBox", "GameOverDB", "QuitDB", "MissionComDB" };

	static string Level1(params string[] lines)
	{
		// Run starts afresh, so level 1 is the only level open.
		return Run("click PlayBT", "wait 0.1", "click Level1Button") + Do(lines);
	}

	/// <summary>Starts afresh with levels 2 and 3 unlocked and opens level n from the menu.</summary>
	static string Level(int n, params string[] lines)
	{
		// Run comes first because Player.Start clears PlayerPrefs; the cleared flags set after it
		// are the ones the menu reads when it shows levels 2 and 3.
		Run();
		PlayerPrefs.SetInt("level1cleared", 1);
		PlayerPrefs.SetInt("level2cleared", 1);
		return Do("click PlayBT", "wait 0.1", "click Level" + n + "Button") + Do(lines);
	}

	/// <summary>
	/// Each hit adds 1000 to wall2Coll.SCORE, so Hits(30) brings level 1 to 30000.
	/// </summary>
	static string Hits(int count) { return Do(Enumerable.Repeat("hit Rocket Enemy", count).ToArray()); }

	static void HudShown(bool shown)
	{
		Assert.All(Hud, name => Assert.Equal(shown, Host.Shown(name)));
	}

	static void Ads(bool banner, bool interstitial)
	{
		// Reads the shared AdsManager object, which holds whether the banner and the interstitial
		// are on screen.
		Assert.Equal(banner, AdsManager.SharedObject().bannerShown);
		Assert.Equal(interstitial, AdsManager.SharedObject().interstitialShown);
	}

	static string Text(string name) { return Host.Named(name).guiText.text; }

	[Fact]
	public void LevelOpensWithTheHudAndNoDialogOrAd()
	{
		Level1();
		HudShown(true);
		Assert.All(Dialogs, name => Assert.False(Host.Shown(name)));
		Ads(false, false);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("0", Text("Score"));
		Assert.Equal("0", Text("RocketCountBox"));
	}

	[Fact]
	public void RocketOnAnEnemyScoresAndExplodesWhereTheEnemyWas()
	{
		var shown = Level1("hit Rocket Enemy");
		Assert.Equal("1000", Text("Score"));
		// The explosion is created at the enemy's position (10, 0, 40).
		Assert.Contains("create Explosion(Clone) at (10, 0, 40)", shown);
		// The rocket goes within 0.46 s of the hit and the enemy in the step after it; the
		// explosion lasts about 2 s more.
		shown = Do("wait 0.46");
		Assert.Contains("destroy Rocket(Clone)", shown);
		Assert.DoesNotContain("destroy Enemy", shown);
		Assert.Contains("destroy Enemy(Clone)", Do("wait 0.02"));
		Assert.DoesNotContain("destroy Explosion", Do("wait 1.48"));
		Assert.Contains("destroy Explosion(Clone)", Do("wait 0.02"));
	}

	[Fact]
	public void ExplosionIsHeardOnlyWhileSoundIsOn()
	{
		Level1("hit Rocket Enemy", "wait 0.02");
		Assert.Equal(1, GameObject.Find("Explosion(Clone)").GetComponent<AudioSource>().volume);
		// Run restarts the app, so the sound is switched off in the menu before level 1 opens
		// again.
		Run("click SoundBT", "wait 0.2", "click PlayBT", "wait 0.1", "click Level1Button", "hit Rocket Enemy", "wait 0.02");
		Assert.Equal(0, GameObject.Find("Explosion(Clone)").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void EachLevelClearsAtItsTargetScoreAndUnlocksTheNext()
	{
		Level1();
		Hits(29);
		// With 29 hits the score is 29000, still under the target, so no ad shows yet.
		Assert.False(AdsManager.SharedObject().bannerShown);
		Assert.Contains("Level1 Cleared", Hits(1));
		Ads(true, true);
		Assert.Equal(1, PlayerPrefs.GetInt("level1cleared"));
		// The dialog appears between 0.46 and 0.48 s after the clearing hit, and time stops about
		// half a second after that.
		Do("wait 0.46");
		Assert.False(Host.Shown("MissionComDB"));
		Do("wait 0.02");
		Assert.True(Host.Shown("MissionComDB"));
		HudShown(false);
		Do("wait 0.48");
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.02");
		Assert.Equal(0, Time.timeScale);

		Do("click Next");
		Assert.Equal("Level2", Application.loadedLevelName);
		Ads(false, false);
		// Loading Level2 runs wall2Coll.Start, which sets the score back to 0.
		Assert.Equal("0", Text("Score"));
		Hits(32);
		Assert.Equal(1, PlayerPrefs.GetInt("level2cleared"));
		// Back in the menu, the cleared prefs replace the locks with the level buttons.
		Do("wait 1", "click Menu", "click PlayBT", "wait 0.1");
		Assert.True(Host.Shown("Level2Button") && Host.Shown("Level3Button"));
		Assert.False(Host.Shown("Lock2Locked") || Host.Shown("Lock3Locked"));

		Do("click Level3Button");
		Assert.Equal("Level3", Application.loadedLevelName);
		Hits(56);
		// The level 3 target is passed during the last two hits; the dialog that follows has no
		// Next button, since no fourth level exists.
		Assert.Contains("Level3 Cleared", Do("hit Rocket Enemy Rocket Enemy"));
		Do("wait 0.5");
		Assert.True(Host.Shown("MissionComDB"));
		Assert.False(Host.Shown("Next"));
	}

	[Fact]
	public void RocketOnACivilianEndsTheGame()
	{
		Level1();
		// Set to a nonzero value so the test can see game over put it back to 0.
		wall1Coll.ENE_VEH_COUNT = 3;
		Do("hit Rocket Civilian");
		Assert.True(Host.Shown("GameOverDB"));
		HudShown(false);
		Ads(true, false);
		Assert.Equal(0, wall1Coll.ENE_VEH_COUNT);
		Do("wait 0.16");
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.02");
		Assert.Equal(0, Time.timeScale);
		// On the game over dialog, escape prints a line containing DNT and leaves the dialog
		// shown.
		Assert.Contains("DNT", Do("key escape"));
		Assert.True(Host.Shown("GameOverDB"));
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Level1("key escape");
		Ads(true, true);
		Assert.Equal(0, AudioListener.volume);
		Do("wait 0.08");
		Assert.True(Host.Shown("PauseDialogBox"));
		HudShown(false);
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.1");
		Assert.Equal(0, Time.timeScale);
		// Escape resumes play at once, before the HUD comes back.
		Do("key escape");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Ads(false, false);
		Do("wait 0.08");
		HudShown(true);
		Assert.False(Host.Shown("PauseDialogBox"));

		// A second escape before the pause takes hold leaves the level running with its HUD.
		Level(2, "key escape", "key escape", "wait 0.3");
		Assert.Equal(1, Time.timeScale);
		HudShown(true);
	}

	[Fact]
	public void QuitDialogInALevelQuitsOrResumes()
	{
		Level1("click PauseBT", "wait 0.2", "click Quit");
		Assert.True(Host.Shown("QuitDB"));
		Do("click No", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		HudShown(true);
		Do("key escape", "wait 0.2", "click Quit", "click Yes");
		Assert.True(Player.quit);
	}

	[Fact]
	public void RetryRestartsTheLevelWithItsScoreFromZeroAndTheAdsHidden()
	{
		Level1("hit Rocket Enemy", "hit Rocket Civilian", "wait 0.2", "click Retry");
		Assert.Equal("Level1", Application.loadedLevelName);
		Ads(false, false);
		Do("hit Rocket Enemy");
		Assert.Equal("1000", Text("Score"));
		Do("key escape", "wait 0.2", "click Restart");
		Assert.Equal("Level1", Application.loadedLevelName);
		Ads(false, false);
		HudShown(true);
		Assert.Equal(1, AudioListener.volume);

		Level(3, "key escape", "wait 0.2", "click Restart");
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void FireButtonRecoilsOnlyForATouchInsideIt()
	{
		// Statics outlive Player.Start, so the flag is cleared here before the test reads it.
		fire_handler.FIRE2 = 0;
		// The fire area runs from x 1536 (0.8 × 1920) and from y 108 to 432 (0.1 and 0.4 × 1080).
		// The touch at (1700, 300) falls inside it, and (1700, 600) lies above it.
		var shown = Level1("touch 1700 300");
		Assert.Contains("animation Launcher plays rocketJerk", shown);
		Assert.Contains("animation Car plays carExplosion", shown);
		Assert.Equal(1, fire_handler.FIRE2);
		shown = Do("touch 1700 600");
		Assert.DoesNotContain("rocketJerk", shown);
		// Any touch also counts as Fire1, so the car's animation still plays when the touch misses
		// the button.
		Assert.Contains("carExplosion", shown);
		Assert.DoesNotContain("rocketJerk", Do("wait 0.1"));
	}

	[Fact]
	public void FireButtonIsDrawnOverItsAreaOrAsksForATexture()
	{
		// 0.8 × 1920 = 1536, 0.6 × 1080 = 648, 0.2 × 1920 = 384 and 0.3 × 1080 = 324.
		Assert.Contains("draw FireBT (1536, 648, 384 x 324)", Level1());
		Host.Named("FireButton").GetComponent<FireBTGuiTex>().aTexture = null;
		// Without a texture, the next frame logs an error through Debug.LogError.
		Assert.Contains("error: Assign a Texture in the inspector.", Do("wait 0.02"));
	}

	[Fact]
	public void EscapeShowsAndHidesTheCursor()
	{
		Level1();
		Assert.False(Screen.showCursor);
		Do("key escape");
		Assert.True(Screen.showCursor);
		Do("key escape");
		Assert.False(Screen.showCursor);
	}

	[Fact]
	public void ShellRemovesAHitTargetAfterOneSecondAndItselfAfterTwo()
	{
		// The target goes between 0.96 and 0.98 s after the hit, and the shell between 1.96 and
		// 1.98 s.
		var shown = Level1("hit Shell Target", "wait 0.96");
		Assert.DoesNotContain("destroy", shown);
		shown = Do("wait 0.02");
		Assert.Contains("destroy Target(Clone)", shown);
		Assert.DoesNotContain("Shell", Do("wait 0.98"));
		Assert.Contains("destroy Shell(Clone)", Do("wait 0.02"));
		Do("hit Shell P1End", "wait 0.96");
		Assert.Contains("destroy Shell(Clone)", Do("wait 0.02"));
	}

	[Fact]
	public void ExplosionGoesTwoSecondsAfterItAppears()
	{
		Level1("hit Rocket Shell", "wait 1.96");
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.Contains("destroy Explosion(Clone)", Do("wait 0.04"));
	}

	[Fact]
	public void VehiclesGoAtTheirEndPoints()
	{
		// A vehicle that reaches another path's end point stays.
		Assert.DoesNotContain("destroy", Level1("hit P1Vehicle P2End"));
		Assert.Contains("destroy P1Vehicle(Clone)", Do("hit P1Vehicle P1End"));
		Assert.Contains("destroy Vehicle(Clone)", Do("hit Vehicle P3End"));
	}
}
