/*
 * Plays the GamePlay scene the way a person would, with taps, keys, waits and app events sent
 * through Do. It then checks what the scene leaves in PlayerPrefs, on screen, in the console
 * output and among the live objects. Play writes the PlayerPrefs the plane select would leave
 * before the scene loads, and Crash and FlyAt steer the run from there. The tests cover a full run
 * through a gate, pause and resume, music, the continue panel, the game-over panel, sounds,
 * scenery, gate hits, the top-five table, speed steps and each plane's lift.
 */
using System;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
	static GameObject Get(string name) => FindAny(name);

	/// <summary>
	/// Looked up again on every use, so it follows whichever Player object is live after a scene
	/// load.
	/// </summary>
	static Transform Player => Get("Player").transform;

	/// <summary>
	/// Counts the objects FindObjectsOfType returns for T; the tests use 0 to mean a panel of that
	/// type is gone.
	/// </summary>
	static int Count<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Length;

	static AudioSource Sound(string name) => Get(name).GetComponent<AudioSource>();

	/// <summary>Enters GamePlay as the plane select leaves it: the chosen plane and the coins saved.</summary>
	void Play(string plane = "1", int coins = 0)
	{
		// Both keys are written before the scene loads, because GamePlay is expected to show the
		// chosen plane as soon as it starts.
		PlayerPrefs.SetString("PlanerPlane", plane);
		PlayerPrefs.SetInt("Coins", coins);
		Start("GamePlay");
	}

	/// <summary>Starts the run and lets the plane fall on the ground with that score.</summary>
	void Crash(int score)
	{
		// The first tap starts the run. Score is set directly on the static, so the crash records
		// that score.
		Do("tap");
		GameLogic.Score = score;
		Do("wait 2");
	}

	/// <summary>Taps whenever the plane sinks below the height, for that long.</summary>
	void FlyAt(Func<float> height, float seconds)
	{
		// Time.time is read on every pass, so the loop relies on both the tap and the tick
		// advancing time, and it ends at the first frame at or past the end.
		for (float end = Time.time + seconds; Time.time < end;)
		{
			// height is evaluated again on every pass, so the target can follow a moving gate.
			if (Player.position.y < height())
			{
				Do("tap");
			}
			else
			{
				EngineHost.Tick();
			}
		}
	}

	static void AssertPupilFollowsPlayer()
	{
		Vector3 eye = Get("eyes").transform.position;
		// The pupil is expected to sit toward the player but no farther than 0.04 from the eye's
		// centre, compared to two decimals and at z -6.
		Vector3 expected = eye + Vector3.ClampMagnitude(Player.position - eye, 0.04f);
		Vector3 pupil = Get("Pupil").transform.position;
		Assert.Equal(expected.x, pupil.x, 2);
		Assert.Equal(expected.y, pupil.y, 2);
		Assert.Equal(-6f, pupil.z);
	}

	[Fact]
	public void PlayARun()
	{
		// Plane 2 with 4 coins saved, so only PlayerPlane2 is active.
		Play("2", coins: 4);
		Assert.True(Get("PlayerPlane2").activeSelf);
		Assert.False(Get("PlayerPlane1").activeSelf || Get("PlayerPlane3").activeSelf);
		Assert.True(Get("TapToPlay").activeSelf);

		Do("tap");
		Assert.False(Get("TapToPlay").activeSelf);
		Assert.True(Get("PauseButton").activeSelf);
		Assert.True(Player.position.y > 0);

		// Holds the plane near height 0 for 4.5 seconds, by which time the first gate is expected
		// within x 3.5.
		FlyAt(() => 0, 4.5f);
		ObstacleScript gate = (ObstacleScript)UnityEngine.Object.FindObjectsOfType(typeof(ObstacleScript))[0];
		float gateX = gate.transform.position.x;
		Assert.True(gateX < 3.5f);
		// Through the gate's gap: the score gate counts and the coin is taken.
		FlyAt(() => gate.transform.position.y - 0.15f, 3);
		// The gate has moved more than 4 to the left; the score is 1, and coins are 4 plus 1 = 5.
		Assert.True(gate.transform.position.x < gateX - 4);
		Assert.Equal("1", TextOf("ScoreText"));
		Assert.Equal("5", TextOf("CoinText"));

		// Two seconds later the run has ended, with score, coins and best saved, the plane hidden,
		// and the continue panel (SaveMe) shown instead of game over.
		Do("wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
		Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
		Assert.False(Get("PlayerPlane2").activeSelf);
		Assert.Equal(1, Count<SaveMe>());
		Assert.Equal(0, Count<GameOverScript>());
	}

	[Fact]
	public void PauseAndResume()
	{
		Play();
		// The first tap starts the run and the second pauses it; with timeScale at 0 the plane
		// does not move during the wait.
		Do("tap", "tap PauseButton");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count<PauseMenu>());
		float y = Player.position.y;
		Do("wait 1");
		Assert.Equal(y, Player.position.y);

		// Resume shows a countdown from 3 without moving the plane; after 1.5 seconds and a tap,
		// the countdown and the menu are gone and the plane moves again.
		Do("tap resume");
		Assert.Equal("3", TextOf("Counter"));
		Assert.Equal(y, Player.position.y);
		Do("wait 1.5", "tap");
		Assert.False(Get("Counter").activeSelf);
		Assert.Equal(0, Count<PauseMenu>());
		Assert.NotEqual(y, Player.position.y);

		// Escape toggles the pause, and the second press restores time and restarts the countdown.
		Do("key Escape");
		Assert.Equal(0, Time.timeScale);
		Do("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get("Counter").activeSelf);
		Do("wait 1.5", "tap");

		// Going to the background pauses the live run, which puts an exit button on screen;
		// tapping it quits.
		Do("background", "tap exit");
		Assert.Contains("[app] quit", Output);
	}

	[Fact]
	public void MusicToggle()
	{
		// From the plane select, whose music GamePlay's own replaces.
		Start("Menu");
		// Tapping Plane1 leads to GamePlay after one second. MusicButton1 turns sound off, saves
		// playsound as 0, and hands taps to MusicButton2.
		Do("tap Plane1", "wait 1", "tap MusicButton1");
		Assert.Equal(0, PlayerPrefs.GetInt("playsound", 1));
		Assert.False(Get("MusicButton1").GetComponent<BoxCollider>().enabled);
		Assert.True(Get("MusicButton2").GetComponent<BoxCollider>().enabled);
		// All three audio sources are disabled, not just the background music.
		Assert.False(Sound("AudioInBG").enabled || Sound("SoundController").enabled || Sound("Player").enabled);

		Do("tap MusicButton2");
		Assert.Equal(1, PlayerPrefs.GetInt("playsound", 1));
		Assert.True(Get("MusicButton1").GetComponent<MeshRenderer>().enabled);
		Assert.False(Get("MusicButton2").GetComponent<MeshRenderer>().enabled);
		Assert.True(Sound("AudioInBG").enabled && Sound("SoundController").enabled && Sound("Player").enabled);
		// Turning sound back on does not start the run: TapToPlay is still shown.
		Assert.True(Get("TapToPlay").activeSelf);
	}

	[Fact]
	public void ContinueAfterACrash()
	{
		Play(coins: 10);
		Crash(3);
		Assert.Equal(1, Count<SaveMe>());
		// The timer shrinks by one every two seconds.
		Assert.Equal(68, Get("Timer").GetComponent<exSpriteBorder>().width);

		// Plane1 on the continue panel resumes the run: coins go from 10 to 5, SaveMe is stored as
		// 0, the score of 3 is kept, and a countdown replaces TapToPlay.
		Do("tap Plane1");
		Assert.Equal("GamePlay", Scene);
		Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("SaveMe"));
		Assert.Equal("3", TextOf("ScoreText"));
		Assert.False(Get("TapToPlay").activeSelf);
		Assert.True(Get("Counter").activeSelf);

		// The countdown ends, the plane falls again; with 5 coins left the panel comes back, and its timer runs out.
		Do("wait 3");
		Assert.Equal(1, Count<SaveMe>());
		Assert.Equal(3, PlayerPrefs.GetInt("Score"));
		Do("wait 10");
		Assert.Equal(0, Count<SaveMe>());
		Assert.Equal(1, Count<GameOverScript>());
		// The run enters the top five once, with its final score.
		Assert.Equal(new[] { 3, 0 }, new[] { PlayerPrefs.GetInt("BestScore"), PlayerPrefs.GetInt("HighScore1") });
	}

	[Fact]
	public void GameOverPanel()
	{
		// Seeds the table with 30, 20, 10, 5 and 2; a crash at 12 should rank third, pushing 2
		// out.
		string[] table = { "BestScore", "HighScore1", "HighScore2", "HighScore3", "HighScore4" };
		int[] scores = { 30, 20, 10, 5, 2 };
		for (int i = 0; i < 5; i++)
		{
			PlayerPrefs.SetInt(table[i], scores[i]);
		}
		Play();
		Crash(12);
		Do("wait 1");
		Assert.Equal(1, Count<GameOverScript>());
		Assert.Contains("[ad] available", Output);
		Assert.Equal("Score : 12", TextOf("ScoreValue"));
		Assert.Equal("Best : 30", TextOf("BestValue"));
		Assert.Equal(new[] { "30", "20", "12", "10", "5" }, Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, i => TextOf("Rank" + i)));

		// LeaderBoard and Leaderboard are two separate buttons, and each is expected to log a
		// different leaderboard line.
		Do("tap ShareWithFriends", "tap Rate", "tap LeaderBoard", "tap Leaderboard");
		Assert.Contains("ShowTextSharingDialog", Output);
		Assert.Contains("[alert] review prompt Red Sputter", Output);
		Assert.Contains("[swarm] leaderboard 15818", Output);
		Assert.Contains("[gpg] leaderboard", Output);
		// Offline, sharing shows the connection alert instead.
		Do("offline", "tap ShareWithFriends");
		Assert.Contains("[alert] Internet Connection | Please connect to Internet.", Output);

		// back swaps the Second panel for First after half a second.
		Do("tap back", "wait 0.5");
		Assert.False(Get("Second").activeSelf);
		Assert.True(Get("First").activeSelf);

		// Backgrounding the app does not pause a finished run.
		Do("background");
		Assert.Equal(1, Time.timeScale);
		// Escape on the finished run leads to Menu.
		Do("key Escape", "wait 1");
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void MusicAndEffectsFollowTheRun()
	{
		Play();
		// With no tap after the start, the run ends within 3 seconds. RETRY then leads to Menu,
		// where exactly one AudioInBG remains.
		Do("tap", "wait 3", "tap RETRY", "wait 1");
		Assert.Equal("Menu", Scene);
		Assert.Equal(1, Count<AudioInBG>());
		string[] played = { "AudioInBG plays GamePlay", "SoundController plays Flap", "SoundController plays Crash", "AudioInBG plays GameOver", "AudioInBG plays GamePlay" };
		// The audio log in order: gameplay music, one flap for the tap, the crash, game-over
		// music, then gameplay music again.
		Assert.Equal(Array.ConvertAll(played, p => "[audio] " + p), Lines("[audio]"));
	}

	[Fact]
	public void Scenery()
	{
		Play();
		AssertPupilFollowsPlayer();
		Do("wait 1");
		// Cloud1 starts at local x -6 and moves left at 0.5 per second. After 6.5 seconds it is
		// expected between 8 and 9, back on the right.
		Assert.Equal(-6 - 0.5f * Time.time, Get("Cloud1").transform.localPosition.x, 3);
		Do("wait 5.5");
		Assert.InRange(Get("Cloud1").transform.localPosition.x, 8, 9);

		// After a crash the pupil is below the eye's centre, and the pause button, score
		// background and coin are hidden.
		Crash(0);
		AssertPupilFollowsPlayer();
		Assert.True(Get("Pupil").transform.position.y < Get("eyes").transform.position.y);
		Assert.False(Get("PauseButton").activeSelf || Get("ScoreBG").activeSelf || Get("Coin").activeSelf);

		// Tapping the eyes plays their return animation and a sound.
		Do("tap eyes");
		Assert.Contains("[anim] eyes plays eyesreturn", Output);
		Assert.Contains("[audio] SoundController plays Selena", Output);
	}

	[Fact]
	public void AGateHitEndsTheRunWithItsSoundAndFreezesIt()
	{
		Play();
		Do("tap");
		FlyAt(() => 0, 4.5f);
		ObstacleScript gate = (ObstacleScript)UnityEngine.Object.FindObjectsOfType(typeof(ObstacleScript))[0];
		float gap = gate.transform.position.y;
		// Aims one unit off the gap's centre toward y 0, so the plane flies into a part of the
		// gate.
		FlyAt(() => gap > 0 ? gap - 1 : gap + 1, 3);
		Assert.True(GameLogic.isLoose);
		string tag = gate.Lower.gameObject.tag;
		// The sound clip is named after the hit part's tag, except a Spider tag, which plays
		// Crash.
		Assert.Equal(tag == "Spider" ? "Crash" : tag, Sound("SoundController").clip.name);
		float x = gate.transform.position.x;
		// After the hit, the gate stays put and both of its colliders are off.
		Do("wait 1");
		Assert.Equal(x, gate.transform.position.x);
		Assert.False(gate.Lower.enabled || gate.Upper.enabled);
	}

	[Fact]
	public void TopFiveTableShiftsDownBelowANewEntryAndKeepsTiesAbove()
	{
		// Before each case the table is reset to 50, 40, 30, 20, 10. A score equal to an entry
		// goes below it (40 gives 50, 40, 40, 30, 20), and 5 changes nothing.
		var cases = new (int score, int[] table)[]
		{
			(60, new[] { 60, 50, 40, 30, 20 }),
			(45, new[] { 50, 45, 40, 30, 20 }),
			(35, new[] { 50, 40, 35, 30, 20 }),
			(25, new[] { 50, 40, 30, 25, 20 }),
			(15, new[] { 50, 40, 30, 20, 15 }),
			(40, new[] { 50, 40, 40, 30, 20 }),
			(50, new[] { 50, 50, 40, 30, 20 }),
			(5, new[] { 50, 40, 30, 20, 10 }),
		};
		string[] keys = { "BestScore", "HighScore1", "HighScore2", "HighScore3", "HighScore4" };
		Play();
		foreach (var (score, table) in cases)
		{
			for (int i = 0; i < 5; i++)
			{
				PlayerPrefs.SetInt(keys[i], 50 - 10 * i);
			}
			GameLogic.Score = score;
			// SendMessage calls HighScore by name on the Player's GameLogic.
			Get("Player").GetComponent<GameLogic>().SendMessage("HighScore");
			Assert.Equal(table, Array.ConvertAll(keys, k => PlayerPrefs.GetInt(k)));
		}
		// Only the new best is reported to the leaderboard.
		Assert.Equal(2, Output.Split("score success is").Length);
	}

	[Fact]
	public void SpeedStepsAt50_100_150()
	{
		Play();
		// Speed steps up by 0.25 once the score passes a multiple of 50: 50 still gives 2, 51
		// gives 2.25, and anything above 150 gives 2.75.
		foreach (var (score, speed) in new[] { (50, 2f), (51, 2.25f), (100, 2.25f), (101, 2.5f), (150, 2.5f), (151, 2.75f) })
		{
			GameLogic.Score = score;
			// One tick lets the play logic read the new score.
			EngineHost.Tick();
			Assert.Equal(speed, GameLogic.GameSpeed);
		}
	}

	[Fact]
	public void EachPlaneLiftsByItsOwnSpeed()
	{
		foreach (var (plane, lift) in new[] { ("1", 3f), ("2", 3.45f), ("3", 3.9f) })
		{
			Play(plane);
			// Holds a press at a point far from the scene; the two ticks start the scene and then
			// apply the held press.
			EngineHost.SetMouse(new Vector2(-1000, -1000), true);
			EngineHost.Tick();
			EngineHost.Tick();
			// Each held frame sets the lift, then gravity acts for the frame.
			Assert.Equal(lift - 9.81f * EngineHost.FrameTime, Get("Player").GetComponent<Rigidbody>().velocity.y, 3);
			// Released before the next plane's scene loads, so the press does not carry over into
			// it.
			EngineHost.SetMouse(new Vector2(-1000, -1000), false);
		}
	}
}
