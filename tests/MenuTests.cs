/*
 * Drives the main menu through Session's typed commands and checks what each step prints or what
 * Engine.drawn holds afterwards. Each test starts a fresh program with an empty prefs file, so
 * sign-in status or the best score carries over only within one test, including across a Host.Open
 * restart.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Session
{
	[Fact]
	public void PlayShowsTheStartScreenThenATapLoadsTheRun () {
		// The start screen is not drawn 0.05 s after the tap but is by 0.15 s, so it appears only
		// after a short delay.
		Do("tap 615 278", "wait 0.05");
		Assert.DoesNotContain("texture startBackGround 0,0,1024,768", Engine.drawn);
		Assert.Contains("texture startBackGround 0,0,1024,768", Do("wait 0.1"));
		Assert.Contains("load Runner", Do("tap 500 400"));
		Assert.Equal("Runner", Engine.scene);
	}

	/// <summary>
	/// A page opened by its tap closes by its menu button, and again by Escape, which does not leave.
	/// </summary>
	void PageClosesByItsMenuButtonOrEscape (string open, string page) {
		Assert.Contains(page, Do(open));
		// The menu button at 938,62 closes the page. Escape must close it too without setting
		// Engine.quit, unlike Escape on the bare menu.
		Do("tap 938 62", "wait 0.1");
		Assert.DoesNotContain(page, Engine.drawn);
		Do(open);
		Do("key escape", "wait 0.1");
		Assert.DoesNotContain(page, Engine.drawn);
		Assert.False(Engine.quit);
	}

	[Fact]
	public void HelpClosesByItsMenuButtonOrEscape () {
		PageClosesByItsMenuButtonOrEscape("tap 608 411", "texture helpBackGround 0,0,1024,768");
	}

	[Fact]
	public void CreditsCloseByTheirMenuButtonOrEscape () {
		PageClosesByItsMenuButtonOrEscape("tap 607 522", "texture creditPage 0,0,1024,768");
	}

	[Fact]
	public void TheSoundButtonTurnsTheVolumeOffAndOnOnceAPress () {
		// One tap plus 0.1 s flips the volume exactly once, and the drawn button follows the
		// state.
		Do("tap 828 531", "wait 0.1");
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("button _soundOff 770,480,117,102", Engine.drawn);
		Do("tap 828 531", "wait 0.1");
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("button _soundOn 770,480,117,102", Engine.drawn);
	}

	[Fact]
	public void LinksOpenTheirAddressesAndTheStore () {
		Assert.Contains("open https://www.facebook.com/examplestudio", Do("tap 150 350"));
		Assert.Contains("open https://twitter.com/examplestudio", Do("tap 350 350"));
		Assert.Contains("store: more games page", Do("tap 238 475"));
	}

	[Fact]
	public void SignInStoresItsStatusAndShowsLeaderboardsOnLaterStarts () {
		// A callback of "false" stores status 0 and leaves the sign-in texture drawn.
		GameObject.Find("Gui").SendMessage("callBackGoogleLogin", "false");
		Assert.Equal(0, PlayerPrefs.GetInt("setgooglestatus"));
		Assert.Contains("texture google 188,550,100,100", Do("wait 0.1"));

		Assert.Contains("google: signed in", Do("tap 238 600"));
		Assert.Equal(1, PlayerPrefs.GetInt("setgooglestatus"));
		Assert.DoesNotContain("texture google", Do("wait 0.1"));
		Assert.Contains("google: leaderboards page", Do("tap 150 600"));
		Assert.Contains("google: achievements page", Do("tap 350 600"));

		// Restarting with the same prefs file draws the leaderboard texture in place of the
		// sign-in one, so the stored status is read back on start.
		Host.Open(new string[0]);
		Assert.Contains("texture leaderBoard 100,550,100,100", Engine.drawn);
		Assert.DoesNotContain("texture google 188,550,100,100", Engine.drawn);
	}

	[Fact]
	public void ASavedDistanceAboveTheBestReplacesItOnSignIn () {
		// With a best of 300 and a saved state of 5000, signing in raises the best to 5000. A
		// later retained value of 100 does not lower it.
		PlayerPrefs.SetInt("playerscore", 300);
		UnityAndroid.saveGameStateJNI("5000");
		Do("tap 238 600");
		Assert.Equal(5000, PlayerPrefs.GetInt("playerscore"));
		GameObject.Find("Gui").SendMessage("callBackRetainGameStatus", "100");
		Assert.Equal(5000, PlayerPrefs.GetInt("playerscore"));
	}

	[Fact]
	public void EscapeOnTheMainMenuLeavesTheProgram () {
		// After Escape prints exit, Host.Command returns false for a further command.
		Assert.Contains("exit", Do("key escape"));
		Assert.False(Host.Command("wait 1"));
	}

	[Fact]
	public void TheCursorTextureIsDrawnAtThePointer () {
		Assert.False(Screen.showCursor);
		Do("tap 100 200");
		Assert.Contains("label cursorImage 100,200,32,32", Engine.drawn);
	}
}
