/*
 * Drives the Menu, Profile, MainMenu and CharacterSelection scenes. It covers the profile panel
 * for a guest and a logged-in user, name and password edits and their checks, changing profile,
 * plane and leader choice, outbound links, the store and paid purchases. LogIn creates a fresh
 * user on the service and saves the login that an e-mail login would, so the profile tests begin
 * signed in. Paid fires the billing manager's success event by reflection, since the store here
 * never pays. Alerts are read from console lines in the form "[alert] title | text | button".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;
using ZalraVio.Gaming.Engine;

public class MenuSceneTests : GameTest
{
	/// <summary>
	/// The password every LogIn user gets, and the old password entered in edits.
	/// </summary>
	const string Password = "secret1";
	/// <summary>
	/// The exact alert line the store is expected to print offline, button text included.
	/// </summary>
	const string Connect = "[alert] Internet Connection | Please connect to Internet... | OK";

	/// <summary>
	/// Looks texts up by code in English, so the expected alerts follow the language data.
	/// </summary>
	static string Message(string code) => MultilingualManager.GetRegionalText(code, "English").Message;

	/// <summary>
	/// Uses activeInHierarchy, so an object under an inactive parent counts as hidden.
	/// </summary>
	static bool Active(string name) => FindAny(name).activeInHierarchy;

	/// <summary>
	/// Last throws if no line begins with "[alert] ", so a test must print an alert before reading
	/// it.
	/// </summary>
	string LastAlert => Output.Split('\n').Select(l => l.TrimEnd('\r')).Last(l => l.StartsWith("[alert] "));

	string ProfileAlert(string code) => "[alert] Profile | " + Message(code) + " | OK!";

	/// <summary>A user the stand-in service knows, logged in as the e-mail login leaves the profile; then the Menu.</summary>
	string LogIn()
	{
		Start();
		// A new random e-mail on each call, so CreateProfile never meets an existing user on the
		// service shared by the whole run.
		string email = "menu" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@mail.example";
		// The tests accept 101 from CreateProfile and 100 from LoginUser as success; the login
		// fills data, including UserID.
		Assert.Equal(101, _WebServiceManager.CreateProfile("Ann", "Lee", email, Password, "EMail"));
		IDictionary<string, string> data = null;
		Assert.Equal(100, _WebServiceManager.LoginUser(email, Password, ref data));
		// The profile is filled in and saved as logged in, so the Menu's profile panel shows this
		// user's name and e-mail.
		_PGS.CurrentProfile = new ProfileInfo { UserID = data["UserID"], EMailID = email, FirstName = "Ann", LastName = "Lee", RegType = "EMail", Status = "LOGIN" };
		_PGS.SaveLoginInformation();
		Start("Menu");
		return email;
	}

	/// <summary>The paid answer a real store would send (the billing stand-in itself never pays).</summary>
	static void Paid(string sku)
	{
		// The purchase carries only productId, set by reflection, and is passed to the private
		// static purchaseSucceededEvent.
		GooglePurchase purchase = new GooglePurchase();
		typeof(GooglePurchase).GetProperty("productId").SetValue(purchase, sku);
		// Invoking a null delegate throws, so something must have subscribed to the event before
		// Paid is called.
		var handler = (Action<GooglePurchase>)typeof(GoogleIABManager).GetField("purchaseSucceededEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		handler(purchase);
	}

	[Fact]
	public void ProfilePanelOpensAndClosesForAGuest()
	{
		Start();
		Do("tap 11_RegisterLetter");
		Start("Menu");
		Do("tap ProfileButton");
		Assert.True(Active("GroupProfileInfo"));
		Assert.Equal("Guest", TextOf("ProfileName"));
		// A guest gets sign-up and log-in buttons but no edit or change.
		Assert.False(Active("04_EditProfile") || Active("05_ChangeProfile"));
		Assert.True(Active("06_Sign Up") && Active("07_Log In"));

		Do("tap 08_CloseButton");
		Assert.False(Active("GroupProfileInfo"));
	}

	[Fact]
	public void EditNameUpdatesTheProfileAndCancelRestoresIt()
	{
		string email = LogIn();
		Do("tap ProfileButton");
		Assert.Equal("Ann Lee", TextOf("ProfileName"));
		Assert.Equal(email, TextOf("ProfileEmailId"));
		Assert.False(Active("06_Sign Up") || Active("07_Log In"));

		// type and done fill the tapped field. Confirming saves the new first name to
		// LoginInformation and leaves the panel open.
		Do("tap 04_EditProfile", "tap BGFName", "type Zed", "done", "tap 10_Confirm");
		Assert.Equal(ProfileAlert("102"), LastAlert);
		Assert.Equal("Zed Lee", TextOf("ProfileName"));
		Assert.Contains("<FirstName>Zed</FirstName>", PlayerPrefs.GetString("LoginInformation", ""));
		Assert.True(Active("GroupProfileInfo"));

		// Cancel after typing Bob leaves both the name field and the profile at Zed.
		Do("tap 04_EditProfile", "tap BGFName", "type Bob", "done", "tap 11_Cancel");
		Assert.Equal("Zed", TextOf("FirstName"));
		Assert.Equal("Zed", _PGS.CurrentProfile.FirstName);
	}

	[Fact]
	public void ChangePassword()
	{
		string email = LogIn();
		// Fills the old, new and retyped password fields in that order, then confirms.
		void Change(string old, string next) => Do("tap 04_EditProfile",
			"tap BGOPassword", "type " + old, "done",
			"tap BGNPassword", "type " + next, "done",
			"tap BGRTNPassword", "type " + next, "done",
			"tap 10_Confirm");
		Do("tap ProfileButton");
		Change(Password, "newpass1");
		Assert.Equal(ProfileAlert("103"), LastAlert);
		IDictionary<string, string> data = null;
		// The service accepts the new password.
		Assert.Equal(100, _WebServiceManager.LoginUser(email, "newpass1", ref data));

		// Offline: the connection text alone, not the last change's text again.
		Do("offline");
		Change("newpass1", "newpass2");
		Assert.Equal("[alert] Profile | Internet Connection Not Available | OK!", LastAlert);
	}

	[Fact]
	public void ChangeProfileLogsOutToTheChosenForm()
	{
		LogIn();
		// Change profile first asks for confirmation with text 107, and Back closes that dialog.
		Do("tap ProfileButton", "tap 05_ChangeProfile");
		Assert.Equal(Message("107"), TextOf("DialogText"));
		Do("tap 04_Back");
		Assert.False(Active("ProfileDialogBox"));

		// Proceed logs out and opens Profile on the login form at the Base layer; Sign Up from the
		// panel opens the sign-up form instead.
		Do("tap 05_ChangeProfile", "tap 05_Proceed");
		Assert.Equal("Profile", Scene);
		Assert.Equal("logout", _PGS.CurrentProfile.Status);
		Assert.True(Active("Login") && !Active("SignUp"));
		Assert.Equal("Base", GameEngine.CurrentLayer);

		Start("Menu");
		Do("tap ProfileButton", "tap 06_Sign Up");
		Assert.Equal("Profile", Scene);
		Assert.True(Active("SignUp") && !Active("Login"));
		Assert.Equal("Base", GameEngine.CurrentLayer);
	}

	[Fact]
	public void TitleMenuPlayLeadsToTheGame()
	{
		Start("MainMenu");
		// Play in MainMenu leads to CharacterSelection, and Play there leads to GamePlay.
		Do("tap Play");
		Assert.Equal("CharacterSelection", Scene);
		Do("tap Play");
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void TapALeaderToPlay()
	{
		Start("CharacterSelection");
		// After 1.1 seconds a leader tap turns that leader green, saves it as Player and logs a
		// play count; half a second later GamePlay has loaded.
		Do("wait 1.1", "tap Rahul");
		Assert.Equal(Color.green, FindAny("Rahul").renderer.material.color);
		Assert.Equal("Rahul", PlayerPrefs.GetString("Player", ""));
		Assert.Contains("[analytics] LeaderWise Play Count Leader=Rahul", Output);
		Do("wait 0.5");
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void TapAPlaneToPlay()
	{
		Start("Menu");
		// A plane tap saves the plane's number as PlanerPlane, and one second later GamePlay has
		// loaded.
		Do("tap Plane2", "wait 1");
		Assert.Equal("2", PlayerPrefs.GetString("PlanerPlane", ""));
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void StorePurchaseIsUnpaidAndGrantsNothing()
	{
		Start("Menu");
		// Both taps reach the store, which answers unpaid, so planepurchased stays 0.
		Do("tap Buy2Planes", "tap Restore");
		Assert.Contains("[billing] purchase buy2planes.redsputter -> unpaid", Output);
		Assert.Equal(0, PlayerPrefs.GetInt("planepurchased"));
		// The store answers on a later frame, so each progress dialog opens, then closes.
		const string shown = "[alert] progress Please Wait... | Loading", hidden = "[alert] progress hidden";
		Assert.Equal(new[] { shown, hidden, shown, hidden }, Lines("[alert] progress"));
	}

	[Fact]
	public void ProfileEditChecksRunInOrder()
	{
		LogIn();
		Do("tap ProfileButton");
		// first name, last name, new password, retype -> the text shown; a null field is left as it is
		var cases = new (string first, string last, string next, string retype, string code)[]
		{
			("", "", "abc", "abd", "205"),
			(null, "", "abc", "abd", "206"),
			(null, null, "abc", "abd", "217"),
			(null, null, "abc", "abc", "216"),
		};
		foreach (var (first, last, next, retype, code) in cases)
		{
			Do("tap 04_EditProfile");
			if (first != null) Do("tap BGFName", "type " + first, "done");
			if (last != null) Do("tap BGLName", "type " + last, "done");
			Do("tap BGOPassword", "type " + Password, "done", "tap BGNPassword", "type " + next, "done",
				"tap BGRTNPassword", "type " + retype, "done", "tap 10_Confirm");
			Assert.Equal(ProfileAlert(code), LastAlert);
			// A failed check may leave the edit group open; Cancel closes it so the next case
			// starts a fresh edit.
			if (Active("GroupEditProfileInfo")) Do("tap 11_Cancel");
		}
		// No case reaches the service, and the first name stays as it was at login.
		Assert.DoesNotContain("[service] profile_update", Output);
		Assert.DoesNotContain("[service] change_password", Output);
		Assert.Equal("Ann", _PGS.CurrentProfile.FirstName);
	}

	[Fact]
	public void CharacterSelectionPanelsLinksAndBackKey()
	{
		Start("CharacterSelection");
		// Support opens the e-mail composer, StudioLink opens its page, and the close button hides
		// the panel.
		Do("wait 1.1", "tap DeveloperInfo");
		Assert.True(Active("DeveloperInfoPanel"));
		Do("tap Support", "tap StudioLink", "tap CloseDeveloperInfo");
		Assert.Contains("[alert] e-mail composer to support@studio.example", Output);
		Assert.Contains("[url] http://www.studio.example", Output);
		Assert.False(Active("DeveloperInfoPanel"));

		// The leaderboard panel exists only while open: both its close button and Escape remove
		// its Title, and this Escape does not quit.
		Do("tap LeaderBoardButton");
		Assert.Equal("Leaderboard", TextOf("Title"));
		Do("tap CloseLeaderBoard");
		Assert.Null(FindAny("Title"));
		Do("tap LeaderBoardButton", "key Escape");
		Assert.Null(FindAny("Title"));
		Assert.DoesNotContain("[app] quit", Output);

		// A button that is no leader starts no game.
		Do("tap Share", "wait 0.6");
		Assert.Contains("[analytics] ShareData post=NativeSharingOpened", Output);
		// With no panel open, Escape quits while the scene stays loaded.
		Do("key Escape");
		Assert.Contains("[app] quit", Output);
		Assert.Equal("CharacterSelection", Scene);
	}

	[Fact]
	public void MenuLinksOpenOnlyOnlineAndBackKeyQuits()
	{
		Start("Menu");
		string[] taps = { "tap Twitter", "tap GPlus", "tap Facebook", "tap MoreGames", "tap Leaderboard" };
		Do("offline");
		// Output is marked before each batch, so the offline and online taps are each checked only
		// against their own output.
		int mark = Output.Length;
		Do(taps);
		string offline = Output.Substring(mark);
		Do("online");
		mark = Output.Length;
		Do(taps);
		string online = Output.Substring(mark);

		// MoreGames is expected to show an interstitial ad and Leaderboard to open the game
		// service board, and only while online.
		string[] opened = { "[url] https://twitter.com/melvavel", "[url] https://plus.google.com/", "[url] https://www.facebook.com/melvavel", "[ad] interstitial", "[gpg] leaderboard" };
		foreach (string line in opened)
		{
			Assert.DoesNotContain(line, offline);
			Assert.Contains(line, online);
		}
		Do("key Escape");
		Assert.Contains("[app] quit", Output);
	}

	[Fact]
	public void StoreRefusesOfflineAndOwnedAndNeverGrantsUnpaid()
	{
		Start("Menu");
		string[] buttons = { "Buy50Coins", "Buy2Planes", "RemoveAds", "Restore" };
		Do("offline");
		// Offline, every store button gives the same connection alert, and no query reaches
		// billing.
		foreach (string button in buttons)
		{
			Do("tap " + button);
			Assert.Equal(Connect, LastAlert);
		}
		Assert.DoesNotContain("[billing] query", Output);

		Do("online");
		// With both owned flags set, the planes, ad removal and Restore each refuse with their own
		// alert, still without a query.
		PlayerPrefs.SetInt("planepurchased", 1);
		PlayerPrefs.SetInt("removeads", 1);
		var owned = new (string button, string alert)[]
		{
			("Buy2Planes", "You have already own this item!"),
			("RemoveAds", "You have already own this item!"),
			("Restore", "You have already own these items!"),
		};
		foreach (var (button, alert) in owned)
		{
			Do("tap " + button);
			Assert.Equal("[alert] Red Sputter | " + alert + " | OK", LastAlert);
		}
		Assert.DoesNotContain("[billing] query", Output);

		// Coins are never owned: they reach the store, which answers unpaid.
		Do("tap Buy50Coins");
		Assert.Contains("[billing] purchase buy50coins.redsputter -> unpaid", Output);
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void PaidPurchasesGrantTheirItemsAndUnlockThePlanes()
	{
		Start("Menu");
		// The first plane background's button stays disabled until the planes are bought.
		Button planeBG = FindAny("PlaneBG1").GetComponent<Button>();
		Assert.False(planeBG.enabled);

		Paid("buy2planes.redsputter");
		// After a short wait, the flag, the success alert and the enabled button are all expected.
		Do("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("planepurchased"));
		Assert.Contains("[alert] Red Sputter | Planes Purchased Successful. | OK", Output);
		Assert.True(planeBG.enabled);

		// Ad removal sets removeads and destroys the banner.
		Paid("removeads.redsputter");
		Assert.Equal(1, PlayerPrefs.GetInt("removeads"));
		Assert.Contains("[ad] banner destroyed", Output);
	}
}
