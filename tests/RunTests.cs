/*
 * Plays the run through Session's typed commands and checks movement, jumping and rolling,
 * obstacle sets, crashes, game over, scoring, pausing and sound. Play starts a run from the menu,
 * RunTo steps frames until the player passes a given x, and At reads positions. Several tests rely
 * on an untouched run behaving the same each time: the crash comes within 4 s, and game over is
 * reached again within 8 s after a restart.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunTests : Session
{
	/// <summary>
	/// Play, then a tap on the start screen: the run begins with the player at x 0.
	/// </summary>
	string Play () { return Do("tap 615 278", "wait 0.2", "tap 500 400", "wait 0.01"); }

	/// <summary>
	/// Frames until the player has passed x.
	/// </summary>
	void RunTo (float x) {
		// Polls one 0.01 s frame at a time, so the player ends at most one frame's travel past x.
		while (At("player").x < x)
			Do("wait 0.01");
	}

	static GameObject Find (string name) { return GameObject.Find(name); }

	[Fact]
	public void ThePlayerRunsRightAndTheSceneFollows () {
		// The music and the banner start in the same step that begins the run.
		string output = Play();
		Assert.Contains("play Gameplay", output);
		Assert.Contains("ad: banner shown", output);
		Assert.True(Find("MainBackGround").audio.isPlaying);
		Do("wait 1");
		// Positions and texture after one second of running, for comparison one second later.
		float x = At("player").x, first = At("BackGroundFirstLayer").x, second = At("BackGroundSecondLayer").x;
		Texture running = Find("player").renderer.material.mainTexture;
		Do("wait 1");
		// Over one second the player moves 7.5 units. The score label is the truncated x times
		// 100, so x 15.017 gives Score: 1501. The camera leads the player by about 5.12.
		Assert.Equal(x + 7.5f, At("player").x, 1);
		Assert.Contains("label \"Score: " + (int)(At("player").x * 100) + "\" _scoreStyle2 0,70,511,100", Engine.drawn);
		Assert.Equal(At("player").x + 5.12f, At("Main Camera").x, 0.2);
		// The two background layers shift left by about 2 and 4 units per second, and the running
		// texture changes between frames.
		Assert.Equal(first - 2, At("BackGroundFirstLayer").x, 1);
		Assert.Equal(second - 4, At("BackGroundSecondLayer").x, 1);
		Assert.NotSame(running, Find("player").renderer.material.mainTexture);
		Assert.Equal(30.72f, At("BackGround0").x, 2);
		Assert.Equal(10.24f, At("BackGround1").x, 2);
	}

	[Fact]
	public void SpaceATouchOnTheLeftJumpAndThePlayerLands () {
		Play();
		// Space, the a key and a tap at 200,500 each start a jump that rises above 1.5 within 0.3
		// s, and the player is back on y 1 a second later. A tap at 200,100 does not jump.
		Assert.Contains("play jumpClip", Do("key space", "wait 0.3"));
		Assert.True(At("player").y > 1.5f);
		Do("wait 1");
		Assert.Equal(1, At("player").y, 2);
		Do("key a", "wait 0.3");
		Assert.True(At("player").y > 1.5f);
		Do("wait 1", "tap 200 100", "wait 0.3");
		Assert.Equal(1, At("player").y, 2);
		Do("tap 200 500", "wait 0.3");
		Assert.True(At("player").y > 1.5f);
	}

	[Fact]
	public void TheRollingObjectTakesThePlayersPlaceWhileRollIsHeld () {
		Play();
		// Holding right parks the player at y 20 and puts RollingObject at the player's x and y
		// 0.75. Releasing swaps them back.
		Do("down right", "wait 0.2");
		Assert.Equal(20, At("player").y);
		Assert.Equal(new Vector2(At("player").x, 0.75f), (Vector2)At("RollingObject"));
		Do("up right");
		Assert.Equal(1, At("player").y);
		Assert.Equal(20, At("RollingObject").y);
		// Without --android, the touch hold and release end with the player on y 1.
		Do("hold 800 500", "wait 0.2", "release");
		Assert.Equal(1, At("player").y);

		// A roll started mid-jump spins JumpingObject and hides the player. About a second later
		// JumpingObject can no longer be found, and the player shows again.
		Do("key space", "wait 0.2", "down right", "wait 0.1", "up right");
		float turn = Find("JumpingObject").transform.eulerAngles.z;
		Do("wait 0.05");
		Assert.NotEqual(turn, Find("JumpingObject").transform.eulerAngles.z);
		Assert.False(Find("player").renderer.enabled);
		Do("wait 1");
		Assert.Null(Find("JumpingObject"));
		Assert.True(Find("player").renderer.enabled);

		// After a restart with --android, a touch hold rolls and its release ends the roll.
		Host.Open(new string[] { "--android" });
		Play();
		Do("hold 800 500", "wait 0.2");
		Assert.Equal(0.75f, At("RollingObject").y);
		Do("release");
		Assert.Equal(1, At("player").y);
		Assert.Equal(20, At("RollingObject").y);
	}

	[Fact]
	public void SetsOfEightComeInShuffledOrderAndAreRemovedBehind () {
		Play();
		// With the collider disabled, obstacles produce no collisions, so the run lasts long
		// enough to see five sets.
		Find("player").collider.enabled = false;
		List<GameObject> seen = new List<GameObject>();
		List<List<GameObject>> sets = new List<List<GameObject>>();
		while (sets.Count < 5) {
			// Each 0.5 s step gathers the clones not seen before and sorts them by x. A nonempty
			// group counts as one set.
			Do("wait 0.5");
			List<GameObject> set = Engine.objects.FindAll(o => o.name.EndsWith("(Clone)") && !seen.Contains(o));
			set.Sort((a, b) => a.transform.position.x.CompareTo(b.transform.position.x));
			seen.AddRange(set);
			if (set.Count > 0)
				sets.Add(set);
		}
		// Every set holds eight objects. The first set starts at x 30 with 15 between its first
		// two objects. The second starts at about 150.1, and the third has 10 between its first
		// two, so spacing differs from set to set.
		Assert.All(sets, set => Assert.Equal(8, set.Count));
		Assert.Equal(30, sets[0][0].transform.position.x);
		Assert.Equal(15, sets[0][1].transform.position.x - sets[0][0].transform.position.x);
		Assert.Equal(150.1f, sets[1][0].transform.position.x, 1);
		Assert.Equal(10, sets[2][1].transform.position.x - sets[2][0].transform.position.x);
		List<string> firsts = sets.ConvertAll(set => set[0].name);
		// Comparing the first names, as a sorted set, with five names shows that the five sets
		// start with five different kinds.
		Assert.Equal(new string[] { "anchor(Clone)", "pentagone(Clone)", "rectangle(Clone)", "stone(Clone)", "triangle(Clone)" }, new SortedSet<string>(firsts));
		// Unity's == reports destroyed objects as null, so older sets are gone while the newest is
		// still alive.
		Assert.True(sets[0][0] == null && sets[0][7] == null && sets[3][4] == null);
		Assert.True(sets[4][0] != null);

		// An object in the newest set spins and carries the rotatedobject tag, which game over
		// clears.
		Transform star = sets[4][4].transform;
		float turn = star.eulerAngles.z;
		Do("wait 0.1");
		Assert.NotEqual(turn, star.eulerAngles.z);
		Assert.Equal("rotatedobject", star.tag);
	}

	[Fact]
	public void ACrashSwapsInTheAnimationFreezesTheRunThenGameOver () {
		Play();
		// Left alone, the player crashes within 4 s: the player hides and Animationplayer appears
		// at its x.
		string output = Do("wait 4");
		Assert.Contains("play collison", output);
		Assert.False(Find("player").renderer.enabled);
		Assert.True(Find("Animationplayer").renderer.enabled);
		Assert.Equal(At("player").x, At("Animationplayer").x);
		float x = At("Main Camera").x;
		// The first drawn item is taken as the score label. It and the camera stay the same for
		// 0.3 s while the animation rises above 3, then falls below -3 before the ad and quit
		// panel.
		string score = Engine.drawn[0];
		Do("wait 0.3");
		Assert.True(At("Animationplayer").y > 3);
		Assert.Equal(score, Engine.drawn[0]);
		Assert.Equal(x, At("Main Camera").x);
		output = Do("wait 1.5");
		Assert.True(At("Animationplayer").y < -3);
		Assert.Contains("ad: interstitial shown", output);
		Assert.Contains("texture quitBackground 166,138,691,493", Engine.drawn);
	}

	[Fact]
	public void ARollUnderARaisedObstacleAndAJumpOverALowOnePass () {
		Play();
		// Rolling from x 27 to 31.5 and jumping at 41.5 keep the player visible at 50. Rolling on
		// to 59 then crashes, and that crash shows AnimationRoll instead of RollingObject.
		RunTo(27);
		Do("down right");
		RunTo(31.5f);
		Do("up right");
		RunTo(41.5f);
		Do("key space");
		RunTo(50);
		Assert.True(Find("player").renderer.enabled);
		Do("down right");
		RunTo(59);
		Assert.Contains("play collison", Do("wait 0.2"));
		Assert.True(Find("AnimationRoll").renderer.enabled);
		Assert.False(Find("RollingObject").renderer.enabled);
	}

	[Fact]
	public void GameOverSendsTheScoreOnceThenRestartOrMenu () {
		Play();
		string output = Do("wait 7", "wait 1");
		// The score is parsed from the label: splitting on quotes gives Score: 1234, and dropping
		// the 7-character prefix leaves 1234. A split into two parts means the score was sent
		// exactly once and saved exactly once.
		int score = int.Parse(Engine.drawn[0].Split('"')[1].Substring(7));
		Assert.Equal(2, output.Split("google: score " + score + " sent to YOUR_LEADERBOARD_ID").Length);
		Assert.Equal(2, output.Split("google: game saved: " + score).Length);
		// Game over stops time and leaves no spinning objects. The restart tap loads Runner and
		// stores the score as the best.
		Assert.Equal(0, Time.timeScale);
		Assert.Empty(GameObject.FindGameObjectsWithTag("rotatedobject"));
		Assert.Contains("load Runner", Do("tap 310 388"));
		Assert.Equal(score, PlayerPrefs.GetInt("playerscore"));

		// The second run reaches game over within 8 s. The tap at 700,395 then hides the banner
		// and draws Loading, and guiScene loads 0.2 s later.
		output = Do("wait 0.01", "wait 8", "tap 700 395");
		Assert.Contains("ad: banner hidden", output);
		Assert.Contains("label \"Loading\" _scoreStyle2 0,600,1024,100", Engine.drawn);
		Assert.Contains("load guiScene", Do("wait 0.2"));
		Assert.Equal("guiScene", Engine.scene);
	}

	[Fact]
	public void TheBestLabelShowsTheHigherScoreAndOnlyABetterOneIsSaved () {
		PlayerPrefs.SetInt("playerscore", 100);
		Play();
		// The Best label shows the saved 100 until the live score passes it, then follows the live
		// score.
		Assert.Contains("label \"Best: 100\" _scoreStyle2 513,70,511,100", Engine.drawn);
		Do("wait 1");
		Assert.Contains("label \"Best: " + (int)(At("player").x * 100) + "\" _scoreStyle2 513,70,511,100", Engine.drawn);
		Do("wait 7", "tap 310 388");
		int score = PlayerPrefs.GetInt("playerscore");
		Assert.True(score > 100);

		// A best raised one above the last score reaches the label within a frame. The next run's
		// score is not higher, so the stored best stays unchanged.
		PlayerPrefs.SetInt("playerscore", score + 1);
		Do("wait 0.01");
		Assert.Contains("label \"Best: " + (score + 1) + "\" _scoreStyle2 513,70,511,100", Engine.drawn);
		Do("wait 7", "tap 310 388");
		Assert.Equal(score + 1, PlayerPrefs.GetInt("playerscore"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndSuspendPausesAtOnce () {
		Play();
		// The pause tap sets Time.timeScale to 0, so a second of waits moves nothing. The resume
		// tap at 325,403 restarts the run.
		Do("tap 98 71");
		Assert.Equal(0, Time.timeScale);
		float x = At("player").x;
		Do("wait 1");
		Assert.Equal(x, At("player").x);
		Do("tap 325 403", "wait 0.2");
		Assert.True(At("player").x > x);

		// Two Escapes in one step leave the game paused, and one more after 0.5 s resumes it.
		Do("key escape", "key escape");
		Assert.Equal(0, Time.timeScale);
		Do("wait 0.5", "key escape");
		Assert.Equal(1, Time.timeScale);

		// Suspend pauses at once and draws the resume button. The tap at 700,395 leads back to
		// guiScene.
		Do("wait 0.2", "suspend");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("button \"\" ResumeStyle 250,315,150,176", Engine.drawn);
		Do("tap 700 395", "wait 0.2");
		Assert.Equal("guiScene", Engine.scene);
	}

	[Fact]
	public void TheSoundButtonStopsTheMusicAndSilencesTheRun () {
		Play();
		// The run's sound button stops or restarts the Gameplay music together with the listener
		// volume.
		Assert.Contains("stop Gameplay", Do("tap 958 61"));
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Find("MainBackGround").audio.isPlaying);
		Assert.Contains("play Gameplay", Do("tap 958 61"));
		Assert.Equal(1, AudioListener.volume);

		// With sound off, a jump, a pause, a resume and a crash print no play line at all.
		Do("tap 958 61");
		string output = Do("key space", "tap 98 71", "tap 98 71", "wait 0.5", "tap 325 403", "wait 4");
		Assert.True(Find("Animationplayer").renderer.enabled);
		Assert.DoesNotContain("play", output);

		// At 480x320, the score label uses _scoreStyle1 instead of _scoreStyle2.
		Host.Open(new string[] { "--screen", "480x320" });
		Play();
		Assert.Contains(Engine.drawn, item => item.StartsWith("label \"Score: ") && item.Contains(" _scoreStyle1 "));
	}
}
