/*
 * Exercises the engine library both directly and through scenes. It covers leaderboard sorting and
 * trimming, achievement and mission progress with master/sub unlocking, per-profile saving and
 * reset chores, the daily streak, regional texts and colours, message boxes, the dial and the
 * magnet. Each test inherits GameTest, so it begins with a fresh engine, fresh statics and a fresh
 * data folder. Some tests drive scenes with Start and Do; others call the library types with no
 * scene at all. Open and Tap let the message-box tests tap the exact centre of a button's
 * rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Leaderboard;
using UnityEngine;
using Xunit;
using ConfigAchievement = IxlaVel.Gaming.Engine.Config.Achievement;
using ConfigMission = IxlaVel.Gaming.Engine.Config.Mission;

public class EngineLibraryTests : GameTest
{
	/// <summary>
	/// Both LocalLeaderboards and the profile test report to this id without calling Add, so the
	/// guest's progress is expected to hold a board with this id already.
	/// </summary>
	const string ConfigBoard = "LEADERBOARD_ID_PLACEHOLDER";

	/// <summary>The caller a message box answers.</summary>
	class Caller : MonoBehaviour
	{
		/// <summary>
		/// Stays null until the box sends its answer back.
		/// </summary>
		public MessageResult? Answer;
		/// <summary>
		/// Open hands Show this method's name as a string, so the name here and the string there
		/// must match.
		/// </summary>
		void Answered(MessageResult result) => Answer = result;
	}

	/// <summary>
	/// As LocalLeaderboards shows, GetScores fills detail[0] with the newline-joined names and
	/// detail[1] with the matching values, each entry ending in a newline; only the value column is
	/// returned.
	/// </summary>
	static string Values(Leaderboards boards, string id)
	{
		boards.GetScores(id, out string[] detail);
		return detail[1];
	}

	/// <summary>
	/// Returns whatever _PGS.PlayerProgress holds after the load, so assertions check stored values
	/// rather than unsaved in-memory edits.
	/// </summary>
	static PlayerPreferance Saved()
	{
		_PGS.LoadPlayerPreferences();
		return _PGS.PlayerProgress;
	}

	/// <summary>
	/// Loads the first scene and taps the guest entry; the profile test relies on this path to load
	/// the guest's saved progress.
	/// </summary>
	void EnterAsGuest()
	{
		Start();
		Do("tap 11_RegisterLetter");
	}

	[Fact]
	public void LocalLeaderboards()
	{
		EnterAsGuest();
		Leaderboards boards = _PGS.PlayerProgress.Leaderboards;
		boards.Report(ConfigBoard, "Ann", 5);
		boards.Report(ConfigBoard, "Bob", 9);
		// A time board of size 3 sorted ascending, so that resetting the other board can be shown
		// to leave this one alone.
		boards.Add("Fastest", "Fastest", 3, LeaderboardType.Time, ShortMethod.Ascending);
		// Time scores come back as hh:mm:ss, so 75 seconds reads 00:01:15.
		boards.Report("Fastest", "Ann", TimeSpan.FromSeconds(75));

		Assert.True(boards.GetScores(ConfigBoard, out string[] detail));
		// The config board is expected to put higher scores first (9 before 5), with each name
		// kept beside its score.
		Assert.Equal(new[] { "Bob\nAnn\n", "9\n5\n" }, detail);
		Assert.Equal("00:01:15\n", Values(boards, "Fastest"));
		// An id that was never added gives false.
		Assert.False(boards.GetScores("Missing", out detail));

		// Resetting one board empties both of its columns to empty strings and leaves Fastest
		// untouched, until ResetAllScores clears it too.
		boards.ResetScores(ConfigBoard);
		Assert.Equal(string.Empty, Values(boards, ConfigBoard));
		Assert.Equal("00:01:15\n", Values(boards, "Fastest"));
		boards.ResetAllScores();
		Assert.Equal(string.Empty, Values(boards, "Fastest"));
	}

	[Fact]
	public void LeaderboardsSortByTypeAndOrderAndKeepTheirSize()
	{
		// Each case reports 5, 3 and 9 into a board of size 2, and the expected column holds the
		// two best in the board's order. Descending keeps 9 and 5 and drops 3; Ascending keeps 3
		// and 5 and drops 9.
		var cases = new (LeaderboardType type, ShortMethod order, string expected)[]
		{
			(LeaderboardType.Score, ShortMethod.Ascending, "3\n5\n"),
			(LeaderboardType.Score, ShortMethod.Descending, "9\n5\n"),
			(LeaderboardType.Time, ShortMethod.Ascending, "00:00:03\n00:00:05\n"),
			(LeaderboardType.Time, ShortMethod.Descending, "00:00:09\n00:00:05\n"),
		};
		foreach (var (type, order, expected) in cases)
		{
			// A new Leaderboards for each case, so no case sees another case's scores.
			Leaderboards boards = new Leaderboards();
			boards.Add("b", "b", 2, type, order);
			foreach (int value in new[] { 5, 3, 9 })
			{
				// Time boards take their scores as TimeSpan values.
				if (type == LeaderboardType.Score)
				{
					boards.Report("b", "p", value);
				}
				else
				{
					boards.Report("b", "p", TimeSpan.FromSeconds(value));
				}
			}
			Assert.Equal(expected, Values(boards, "b"));
		}
	}

	[Fact]
	public void AchievementReportedToCompletion()
	{
		Achievements achievements = new Achievements();
		// Reports add up as a percentage: 60 and then 60 would make 120, and the test expects it
		// held at 100 with one completion counted in NoAchieves.
		achievements.Add("first", "First flight", 10);
		achievements.Report("first", 60);
		Achievement first = achievements.GetAll().Single();
		Assert.False(first.IsCompletedOnce);

		achievements.Report("first", 60);
		Assert.Equal(100f, first.Progress);
		Assert.True(first.IsCompletedOnce);
		Assert.Equal(1, first.NoAchieves);
	}

	[Fact]
	public void SubAchievementsUnlockOnlyAfterTheMastersCompletions()
	{
		// master can be achieved more than once. once unlocks after master's first completion, and
		// twice (MasterAchievementTime = 2) unlocks only after its second.
		Achievements achievements = new Achievements(new List<ConfigAchievement>
		{
			new ConfigAchievement { AchievementID = "master", Points = "5", IsAchieveMultiTime = true },
			new ConfigAchievement { AchievementID = "once", IsLocked = true, MasterAchievement = "master" },
			new ConfigAchievement { AchievementID = "twice", IsLocked = true, MasterAchievement = "master", MasterAchievementTime = 2 },
		});
		Achievement once = achievements.Get("once"), twice = achievements.Get("twice");

		// A report to a locked achievement is expected to be ignored, so its progress stays 0.
		achievements.Report("once", 100);
		Assert.Equal(0f, once.Progress);
		// After reports of 150 and 50, once is still locked, and a further 50 unlocks it; so the
		// test expects those first two reports to make no completion.
		achievements.Report("master", 150);
		achievements.Report("master", 50);
		Assert.True(once.IsLocked);

		achievements.Report("master", 50);
		Assert.False(once.IsLocked);
		Assert.True(twice.IsLocked);

		// A report of 100 completes master a second time, which unlocks twice and brings master's
		// count to 2.
		achievements.Report("master", 100);
		Assert.False(twice.IsLocked);
		Assert.Equal(2, achievements.Get("master").NoAchieves);
	}

	[Fact]
	public void MissionReportedToItsTarget()
	{
		Missions missions = new Missions();
		missions.Add(1, "coins", "Collect coins", 10);
		// Progress adds up and is held at the target: 4 and then 8 gives 10, not 12.
		missions.Report("coins", 4);
		Mission coins = missions.Get("coins");
		Assert.Equal(4f, coins.Progress);
		Assert.False(coins.IsCompleted);

		missions.Report("coins", 8);
		Assert.Equal(10f, coins.Progress);
		Assert.True(coins.IsCompleted);
	}

	[Fact]
	public void SubMissionsUnlockOnlyOnceTheMasterCompletes()
	{
		// sub depends on master, while extra is locked with no master, so nothing in this test
		// unlocks extra.
		Missions missions = new Missions(new List<ConfigMission>
		{
			new ConfigMission { Sequence = 1, ID = "master", TargetValue = 10 },
			new ConfigMission { Sequence = 2, ID = "sub", TargetValue = 3, IsLocked = true, MasterMission = "master" },
			new ConfigMission { Sequence = 3, ID = "extra", TargetValue = 3, IsLocked = true },
		});
		Mission master = missions.Get("master"), sub = missions.Get("sub"), extra = missions.Get("extra");

		// A report to the locked sub leaves it at 0. Master is expected at 6 after reports of -4
		// and 6, so the negative report leaves no deficit behind.
		missions.Report("sub", 3);
		missions.Report("master", -4);
		missions.Report("master", 6);
		Assert.Equal(0f, sub.Progress);
		Assert.Equal(6f, master.Progress);
		Assert.True(sub.IsLocked && extra.IsLocked);

		// 6 plus 4 reaches master's target of 10, which unlocks sub; sub's next report of 3 then
		// meets its own target.
		missions.Report("master", 4);
		Assert.False(sub.IsLocked);
		missions.Report("sub", 3);
		Assert.True(sub.IsCompleted);
	}

	[Fact]
	public void ProgressPerProfileUpgradedAndChores()
	{
		// Another profile saved last, so only a load by profile gives the guest its 42 coins.
		foreach (var (profile, coins) in new[] { ("Guest", 42f), ("other@mail.com", 7f) })
		{
			_PGS.CurrentProfile.EMailID = profile;
			// Version 0.5 is saved so that the later load can be checked to raise it to
			// GS.APPLICATION_VERSION.
			_PGS.PlayerProgress = new PlayerPreferance { AppVersion = 0.5f, Coins = coins };
			_PGS.SavePlayerPreferences();
		}
		// A blank profile and blank progress, so the 42 coins can only come from the saved data.
		_PGS.CurrentProfile = new ProfileInfo();
		_PGS.PlayerProgress = new PlayerPreferance();

		EnterAsGuest();
		Assert.Equal(42f, Saved().Coins);
		Assert.Equal(GS.APPLICATION_VERSION, Saved().AppVersion);

		_PGS.PlayerProgress.Leaderboards.Report(ConfigBoard, "Ann", 5);
		_PGS.PlayerProgress.Leaderboards.Report(ConfigBoard, "Bob", 9);
		// With two scores on the board, GetHighScore is expected to give the top value and an
		// empty second entry.
		Assert.Equal(new[] { "9", string.Empty }, GS.GetHighScore(ConfigBoard));
		// Two text meshes built outside any scene, for DisplayHighScore to fill with the names
		// column and the values column.
		TextMesh names = Scenes.Text("Names", null, 0, 0), scores = Scenes.Text("Scores", null, 0, 2);
		GS.DisplayHighScore(names, scores, ConfigBoard);
		Assert.Equal(("Bob\nAnn\n", "9\n5\n"), (names.text, scores.text));

		// These settings change in memory only, to show what each chore does. ResetScore empties
		// the saved boards but leaves IsSFX false. ResetSettings brings sound back on at volume
		// 0.4 and keeps the 42 coins. ResetGame sets coins to 100.
		_PGS.PlayerProgress.IsSFX = false;
		_PGS.PlayerProgress.SFXVolume = 0.9f;
		GS.ResetScore();
		Assert.Empty(Saved().Leaderboards.MyLeaderboards);
		Assert.False(_PGS.PlayerProgress.IsSFX);
		GS.ResetSettings();
		Assert.Equal((true, 0.4f, 42f), (Saved().IsSFX, _PGS.PlayerProgress.SFXVolume, _PGS.PlayerProgress.Coins));
		GS.ResetGame();
		Assert.Equal(100f, Saved().Coins);
	}

	[Fact]
	public void DailyStreakGrowsOnTheNextDayOnlyAndBreaksAfterAGap()
	{
		// Days since last played, paired with the streak expected from 4: yesterday adds one (5),
		// today keeps 4, a three-day gap drops it to 0, and a date one day ahead keeps 4. Every
		// case saves today's date as the last one played.
		foreach (var (daysAgo, streak) in new[] { (1, 5), (0, 4), (3, 0), (-1, 4) })
		{
			_PGS.PlayerProgress = new PlayerPreferance { ConsecutiveDays = 4, LastPlayedDate = DateTime.Now.Date.AddDays(-daysAgo) };
			Assert.Equal(streak, GS.CheckDailyBonus());
			Assert.Equal((streak, DateTime.Now.Date), (Saved().ConsecutiveDays, Saved().LastPlayedDate));
		}
	}

	[Fact]
	public void TextsByLanguageFallBackToEnglish()
	{
		// With no language given, English is used, and an unknown language is expected to give the
		// same English text.
		LanguageData english = MultilingualManager.GetRegionalText("100");
		LanguageData missing = MultilingualManager.GetRegionalText("100", "Klingon");
		Assert.Equal("You are logged in. Welcome!", english.Message);
		Assert.Equal(english.Message, missing.Message);
		Assert.Equal(new Color(1, 1, 1, 1), english.FontMaterial.color);
	}

	[Fact]
	public void ContentColoursScaleFrom255AndKeepValuesUpTo1()
	{
		// Content registered under Language/Test/Content is read for the language Test.
		EngineHost.RegisterAsset("Language/Test/Content", new TextAsset(
			"<Language><Data><Code>1</Code><Text>Hi</Text><Forecolor><r>51</r><g>1.5</g><b>0.25</b><a>255</a></Forecolor></Data></Language>"));
		// Expected channels: r 51 gives 0.2 and a 255 gives 1, b 0.25 is kept as it is, and g 1.5
		// gives 1.
		Assert.Equal(new Color(0.2f, 1, 0.25f, 1), MultilingualManager.GetRegionalText("1", "Test").FontMaterial.color);
	}

	/// <summary>Opens a box of the style as a caller would and lets it and its buttons start.</summary>
	static (Caller caller, MessageButton[] buttons) Open(MessageBoxStyle style, string message = "Sure?")
	{
		// The caller sits on its own object, and Show receives it together with the name of its
		// answer method.
		Caller caller = new GameObject("Caller").AddComponent<Caller>();
		MessageBox.Show(caller, "Answered", message, style);
		EngineHost.Tick();
		EngineHost.Tick();
		// Single throws unless exactly one MessageBox_ object is live. The buttons come back in
		// child order, which the style tests take as their order on screen.
		return (caller, EngineHost.Objects.Single(o => o.name.StartsWith("MessageBox_")).GetComponentsInChildren<MessageButton>());
	}

	/// <summary>Taps the button and returns its label.</summary>
	string Tap(MessageButton button)
	{
		// Each button must hold exactly one text mesh, its label, which is read before the tap in
		// case the tap removes the box.
		string label = button.gameObject.GetComponentsInChildren<TextMesh>().Single().text;
		Rect rect = button.ButtonRect;
		// Taps the centre of the rectangle, formatted with the invariant culture so the decimal
		// separator is always a dot.
		Do(FormattableString.Invariant($"tap {rect.x + rect.width / 2},{rect.y + rect.height / 2}"));
		return label;
	}

	[Fact]
	public void MessageBoxAnswersTheTappedButton()
	{
		Scenes.Cameras();
		var (caller, buttons) = Open(MessageBoxStyle.OkCancel, "Save?");
		Assert.Equal("Save?", TextOf("Message"));
		Assert.True(GameEngine.IsMessageOn);

		// The second button of OkCancel is Cancel. Tapping it answers Cancel, removes the box and
		// clears IsMessageOn.
		Assert.Equal("Cancel", Tap(buttons[1]));
		Assert.Equal(MessageResult.Cancel, caller.Answer);
		Assert.DoesNotContain(EngineHost.Objects, o => o.name.StartsWith("MessageBox_"));
		Assert.False(GameEngine.IsMessageOn);
	}

	[Fact]
	public void MessageBoxStylesGiveTheirButtonsAndResults()
	{
		Scenes.Cameras();
		// Each style lists its buttons in order with their label and result; the single button of
		// Ok is labelled OK, while the middle button of YesOkNo reads Ok.
		var cases = new (MessageBoxStyle style, (string, MessageResult)[] buttons)[]
		{
			(MessageBoxStyle.Ok, new[] { ("OK", MessageResult.Ok) }),
			(MessageBoxStyle.YesOkNo, new[] { ("Yes", MessageResult.Yes), ("Ok", MessageResult.Ok), ("No", MessageResult.No) }),
			(MessageBoxStyle.YesNo, new[] { ("Yes", MessageResult.Yes), ("No", MessageResult.No) }),
		};
		foreach (var (style, buttons) in cases)
		{
			// A new box is opened for each button, since a tap closes the box it answers.
			for (int i = 0; i < buttons.Length; i++)
			{
				var (caller, shown) = Open(style);
				Assert.Equal(buttons.Length, shown.Length);
				Assert.Equal(buttons[i].Item1, Tap(shown[i]));
				Assert.Equal(buttons[i].Item2, caller.Answer);
			}
		}
	}

	[Fact]
	public void DialFollowsAPressOnItsRing()
	{
		Start("Menu");
		TextMesh text = FindAny("MusicWheel").GetComponentsInChildren<TextMesh>().Single();
		Assert.Equal("Music\n0", text.text);
		// The ring spans 8.5-11.5 x -11.5 to -8.5; its 270 degrees of travel start at the bottom and go round anticlockwise.
		Do("tap 11,-10");
		Assert.Equal("Music\n33", text.text);
		Do("tap 9,-10");
		Assert.Equal("Music\n100", text.text);
	}

	[Fact]
	public void MagnetPullsEveryMagnetsChildrenUntilTurnedOff()
	{
		// Player at x 20, and two magnets at y 5 and -5, each with one Coin child at x 2.
		GameObject player = Scenes.Obj("Player", null, 20, 0);
		List<Transform> children = new List<Transform>();
		foreach (float y in new[] { 5f, -5f })
		{
			GameObject magnet = Scenes.Obj("Coins", null, 0, y);
			children.Add(Scenes.Obj("Coin", magnet, 2, 0).transform);
			// Each magnet gets an empty childs list before the tick lets it start.
			magnet.AddComponent<MagnetEffect>().childs = new List<Transform>();
		}
		EngineHost.Tick();

		// Switching off before any frame runs is expected to leave both coins at x 2 after two
		// seconds; switching on again brings both onto the player.
		MagnetEffect.MagnetEffect("Player");
		MagnetEffect.MagnetEffect("off");
		EngineHost.Run(2);
		Assert.All(children, c => Assert.Equal(2f, c.position.x));

		MagnetEffect.MagnetEffect("Player");
		EngineHost.Run(2);
		Assert.All(children, c => Assert.Equal(player.transform.position, c.position));
	}
}
