/*
 * Covers start-up and the service layer outside the profile scene. It checks configuration read
 * into _PGS and LoadXML, play-time counting and its analytics bands, full-screen and banner ads
 * with the removeads flag, and the web service client's return codes. It also covers region lookup
 * from a location fix, the Android device and sharing calls, and support feedback. Most tests
 * start a scene through the GameTest host and read its Output log; During limits that log to what
 * one action wrote, so a check can't match an earlier line. Failures are forced by going offline,
 * failing the location, or sending HttpClient through a closed port.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using IxlaVel.Gaming.Engine.Map;
using UnityEngine;
using Xunit;
using ZalraVio.Gaming.Engine.Ads;
using Service = ZalraVio.Gaming.Engine._WebServiceManager;

public class ServiceAndStartupTests : GameTest
{
	/// <summary>
	/// Passed to IPAddressFromURL, which reads the "ip" field of the reply; the loopback address is
	/// expected back.
	/// </summary>
	const string ServiceURL = "http://api.gameservice.example/api.php?Key=game-key&Action=ip2details";

	/// <summary>The output written while the action ran.</summary>
	string During(Action action)
	{
		// The length before the action marks where its lines begin, which holds as long as Output
		// is only appended to.
		int from = Output.Length;
		action();
		return Output.Substring(from);
	}

	[Fact]
	public void ConfigurationLoadsAndStartsAnalytics()
	{
		Start();

		Assert.Equal("Plane Game", _PGS.ApplicationName);
		Assert.Equal("com.example.planegame", _PGS.BundleIdentifier);
		Assert.Equal("support@example.com", _PGS.SupportEMail);
		Assert.Equal(new[] { "buy50coins.redsputter", "buy2planes.redsputter", "removeads.redsputter" }, _PGS.InAppIDS);
		// AdMob and Chartboost are expected to be set up; RevMob is not.
		Assert.True(LoadXML.AdMobInfo.IsInit);
		Assert.True(LoadXML.ChartboostInfo.IsInit);
		Assert.False(LoadXML.RevMobInfo.IsInit);
		Assert.Equal("FACEBOOK_APP_ID_PLACEHOLDER", LoadXML.FacebookInfo.AppID);
		Assert.Equal("TWITTER_CONSUMER_KEY_PLACEHOLDER", LoadXML.TwitterInfo.ConsumerKey);
		Assert.Equal("LEADERBOARD_ID_PLACEHOLDER", LoadXML.LeaderBoardsInfo[0].LeaderboardID);
		Assert.Contains("LoadXML::Start => ANALYTICS_KEY_PLACEHOLDER", Output);
		Assert.Contains("[analytics] session start ANALYTICS_KEY_PLACEHOLDER", Output);
	}

	[Fact]
	public void PlayTimeCountedAndReported()
	{
		Start("GamePlay");
		Do("wait 12");
		int played = FuseBoxxAnalytics.time;
		// After 12 waited seconds, the count may read one less than waited.
		Assert.InRange(played, 11, 12);
		// A pause (timeScale 0) stops the count.
		Time.timeScale = 0;
		Do("wait 5");
		Assert.Equal(played, FuseBoxxAnalytics.time);

		// M_Time feeds leaderPlayCount; 11 or 12 seconds falls in the 1-5 band, which starts at 0
		// seconds.
		_PGS.M_Time = played;
		FuseBoxxAnalytics.OverAllPlayTime(played);
		FuseBoxxAnalytics.leaderPlayTime("Modi", played);
		FuseBoxxAnalytics.leaderPlayCount();

		Assert.Contains("[analytics] Overall play time Min=1-5", Output);
		Assert.Contains("[analytics] Leader play time 1 to 5 Min=Modi", Output);
		Assert.Contains("[analytics] Leader Play time Modi=1-5 min", Output);
		// After the reports, playerTimer is expected back at 0.
		Assert.Equal(0, FuseBoxxAnalytics.playerTimer);
	}

	[Fact]
	public void AdsShownUntilRemoved()
	{
		Start("Menu");

		Assert.Contains("[ad] available", During(() => _AdsManager.ShowAds(AdsPlaceArea.MainMenu, AdsType.FullScreen)));
		PlayerPrefs.SetInt("removeads", 1);
		// With removeads set to 1, the same call writes no [ad] line at all.
		Assert.DoesNotContain("[ad]", During(() => _AdsManager.ShowAds(AdsPlaceArea.MainMenu, AdsType.FullScreen)));

		Start("CharacterSelection");
		Assert.Contains("[ad] banner smartBanner at BottomCenter", Output);
	}

	[Fact]
	public void WebServiceClient()
	{
		Start();
		// A fixed address, so the first IsUserExists expects 204, which holds only while the
		// service has no account for it.
		const string mail = "client34@example.com";
		IDictionary<string, string> reply = null;

		// Each call returns the code the profile scene turns into an alert, e.g. 201 for a wrong
		// password and 100 for the right one.
		Assert.Equal(204, Service.IsUserExists(mail));
		Assert.Equal(101, Service.CreateProfile("Ann", "Lee", mail, "secret1", "EMail"));
		Assert.Equal(207, Service.IsUserExists(mail));
		Assert.Equal(201, Service.LoginUser(mail, "secret2", ref reply));
		Assert.Equal(100, Service.LoginUser(mail, "secret1", ref reply));
		// The UserID from this login is what UpdateProfile and ChangePassword take.
		string id = reply["UserID"];
		Assert.Equal("Ann", reply["Firstname"]);
		Assert.Equal(220, Service.IsUserVerified(mail, ref reply));
		Assert.Equal("No", reply["Verified"]);
		Assert.Equal(109, Service.ResendVerification(mail));
		Assert.Equal(102, Service.UpdateProfile("Bo", "Lee", mail, id));
		Assert.Equal(103, Service.ChangePassword(mail, "secret1", "secret2", id));
		// After ChangePassword only the new password logs in, and the reply carries the updated
		// first name.
		Assert.Equal(100, Service.LoginUser(mail, "secret2", ref reply));
		Assert.Equal("Bo", reply["Firstname"]);
		Assert.Equal(104, Service.ForgetPassword(mail));
		Assert.Equal(105, Service.RegisterDevice(mail, "com.example.planegame", "udid", "mac", "1.2.3.4", "IN", "en"));
		// The log line names Android as the platform, next to the bundle id passed in.
		Assert.Contains("[service] device_details client34@example.com Android com.example.planegame -> 105", Output);
		Assert.Equal(110, Service.UserSupport(mail, "Bo Lee", "Hello & bye", "Plane Game"));
		// The '&' in the message must reach the service unchanged.
		Assert.Contains("[service] user_support client34@example.com \"Hello & bye\" -> 110", Output);
		Assert.Equal("127.0.0.1", Service.GetCountryAndIPDetail()["query"]);
		Assert.Equal("127.0.0.1", Service.IPAddressFromURL(ServiceURL, "ip"));
		// GetGlobalScoring gives the reply as strings, so its code is compared as "112".
		Assert.Equal("112", Service.GetGlobalScoring()["code"]);
	}

	[Fact]
	public void RegionFromLocationFix()
	{
		Start();
		MonoBehaviour runner = FindAny("PGS").GetComponent<PGS>();

		// A device set to a decimal-comma language still sends "28.6,77.2".
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The culture is set before the fix is taken and restored right after the wait loop.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		EngineHost.SetLocation(28.6f, 77.2f);
		runner.StartCoroutine(RegionData.GetCountry());
		// Polls for up to 500 ticks 10 ms apart, about 5 seconds, until the coroutine fills the
		// country code.
		for (int i = 0; i < 500 && RegionData.CountryData.CountryCode == string.Empty; i++)
		{
			EngineHost.Tick();
			Thread.Sleep(10);
		}
		// Restored before the asserts, so a failed assert can't leave de-DE in place.
		CultureInfo.CurrentCulture = culture;
		Assert.Equal("IN", RegionData.CountryData.CountryCode);
		Assert.Equal("India", RegionData.CountryData.CountryName);

		// A failed fix clears the country code and name left by the first lookup.
		EngineHost.FailLocation();
		runner.StartCoroutine(RegionData.GetCountry());
		EngineHost.Run(2);
		Assert.Equal(string.Empty, RegionData.CountryData.CountryCode);
		Assert.Equal(string.Empty, RegionData.CountryData.CountryName);
	}

	[Fact]
	public void DeviceDetailsAndAndroidSharing()
	{
		// In the test host the four getters together yield an empty string, so each returns empty.
		Assert.Equal(string.Empty, DeviceDetailAndroid.getMacAddress() + DeviceDetailAndroid.getIPAdress()
			+ DeviceDetailAndroid.getLanguageCode() + DeviceDetailAndroid.getCountryCodeByTelephone());
		Assert.False(DeviceDetailAndroid.isCellular());

		Start("Menu");
		Do("gui Share Text", "gui Share Image");

		// Both dialogs go through the Java bridge with null as the first argument and the same
		// "Share with friends" title.
		Assert.Contains("[java] com.example.sharingtest.Bridge.ShowTextSharingDialog(null, \"Share\", \"Play the game with me\", \"Share with friends\")", Output);
		Assert.Contains("[java] com.example.sharingtest.Bridge.ShowImageSharingDialog(null, \"Screenshot.png\", \"Share with friends\")", Output);
	}

	[Fact]
	public void SupportFeedbackAnswered()
	{
		Start();
		Start("Menu");
		// Offline, feedback never reaches the service and the scene shows the unreachable alert.
		Do("offline", "gui Send FeedBack");
		Assert.DoesNotContain("[service] user_support", Output);
		Assert.Contains("[alert] Profile | The game service could not be reached. Please try again later. | OK!", Output);

		// Back online, the same button sends the request and thanks the player.
		Do("online", "gui Send FeedBack");
		Assert.Contains("[service] user_support", Output);
		Assert.Contains("[alert] Profile | Thank you! Your message has been sent to support. | OK!", Output);
	}

	[Fact]
	public void AnalyticsBands()
	{
		// Returns the first analytics line the action wrote, or "(none)"; carriage returns are
		// stripped first.
		string Sent(Action send) => Array.Find(During(send).Replace("\r", "").Split('\n'), l => l.StartsWith("[analytics]")) ?? "(none)";

		// Edges in seconds: 0–299 gives 1-5, 300–599 gives 5-10, 600–1199 gives 10-20, 1200 and up
		// gives 20+, and a negative time sends nothing; e.g. 299 gives 1-5 but 300 gives 5-10.
		var overall = new (int time, string band)[] { (-1, "(none)"), (0, "1-5"), (299, "1-5"), (300, "5-10"), (599, "5-10"), (600, "10-20"), (1199, "10-20"), (1200, "20+") };
		foreach (var (time, band) in overall)
		{
			string expected = band == "(none)" ? band : "[analytics] Overall play time Min=" + band;
			Assert.Equal(expected, Sent(() => FuseBoxxAnalytics.OverAllPlayTime(time)));
		}

		// Per leader the upper bound is inclusive and 0 sends no entry.
		_PGS.M_Time = 300;
		_PGS.R_Time = 301;
		_PGS.K_Time = 0;
		// Entries come in alphabetical order of name and one with time 0 is left out; 300 stays in
		// 1-5, where OverAllPlayTime gives 5-10.
		Assert.Equal("[analytics] Leader Play time Modi=1-5 min,Rahul=5-10 min", Sent(FuseBoxxAnalytics.leaderPlayCount));
		_PGS.M_Time = 600;
		_PGS.R_Time = 1200;
		_PGS.K_Time = 1201;
		// 600 gives 5-10, 1200 gives 10-20 and 1201 gives 20+, each edge falling to the lower
		// band.
		Assert.Equal("[analytics] Leader Play time Arvind=20+ min,Modi=5-10 min,Rahul=10-20 min", Sent(FuseBoxxAnalytics.leaderPlayCount));

		// One leader: the last band catches everything else, negatives too; unknown names send nothing.
		Assert.Equal("[analytics] Leader play time More than 20 min=RG", Sent(() => FuseBoxxAnalytics.leaderPlayTime("RG", -5)));
		Assert.Equal("[analytics] Leader play time 5 to 10 Min=AK", Sent(() => FuseBoxxAnalytics.leaderPlayTime("AK", 300)));
		Assert.Equal("[analytics] Leader play time 10 to 20 Min=Modi", Sent(() => FuseBoxxAnalytics.leaderPlayTime("Modi", 600)));
		Assert.Equal("(none)", Sent(() => FuseBoxxAnalytics.leaderPlayTime("Rahul", 10)));
	}

	[Fact]
	public void ServiceUnreachable_EveryCallGivesMinusOne()
	{
		Start();
		// Port 0 lets the system pick a free port; stopping the listener leaves it closed, so each
		// request through the proxy is refused.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		IWebProxy proxy = HttpClient.DefaultProxy;
		// Requests from clients created after this go through the dead proxy; the old default is
		// restored in finally so later tests are unaffected.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		try
		{
			IDictionary<string, string> reply = null;
			Func<int>[] calls =
			{
				() => Service.IsUserExists("a@b.cd"),
				() => Service.IsUserVerified("a@b.cd", ref reply),
				() => Service.ResendVerification("a@b.cd"),
				() => Service.LoginUser("a@b.cd", "secret1", ref reply),
				() => Service.CreateProfile("A", "B", "a@b.cd", "secret1", "EMail"),
				() => Service.UpdateProfile("A", "B", "a@b.cd", "1"),
				() => Service.ForgetPassword("a@b.cd"),
				() => Service.ChangePassword("a@b.cd", "secret1", "secret2", "1"),
				() => Service.RegisterDevice("a@b.cd", "g", "u", "m", "i", "c", "l"),
				() => Service.UserSupport("a@b.cd", "A B", "hi", "Plane Game"),
			};
			// Each client call turns the refused connection into -1 instead of throwing.
			Assert.All(calls, call => Assert.Equal(-1, call()));
			// On the same failure, GetGlobalScoring returns an empty dictionary.
			Assert.Empty(Service.GetGlobalScoring());
		}
		finally
		{
			HttpClient.DefaultProxy = proxy;
		}
	}
}
