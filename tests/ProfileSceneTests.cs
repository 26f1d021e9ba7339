/*
 * Drives the profile scene through the host's text commands (tap, type, done, offline, facebook,
 * alert). After each step it checks three things: the alert, service and mail lines in Output, the
 * current Scene, and the LoginInformation string in PlayerPrefs. Type, SignUp and LogIn build the
 * command sequences for the forms. Restart resets the engine and statics and starts again, so a
 * test can check what a returning player meets. Expected alerts are built from the English content
 * file, so the tests follow that file's wording.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;
using ZalraVio.Gaming.Engine;

public class ProfileSceneTests : GameTest
{
	/// <summary>
	/// Used as the accepted password for every account created or signed up here; the format and
	/// mismatch cases pass other values directly.
	/// </summary>
	const string Password = "secret1";

	static string NewMail() => "p" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@test.org";

	/// <summary>The alert line the profile scene shows for a code, its text read from the English content file.</summary>
	static string Alert(string code, string buttons = "OK!")
	{
		// The file is loaded on every call, from a path relative to the test binaries' folder.
		XDocument content = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources/Language/English/Content.xml"));
		// Single throws when the code is absent or listed twice, so a wrong expected code fails at
		// once; e.g. Alert("220", "OK!, Cancel") gives "[alert] Profile | <text of 220> | OK!,
		// Cancel".
		return "[alert] Profile | " + content.Descendants("Data").Single(d => (string)d.Element("Code") == code).Element("Text").Value + " | " + buttons;
	}

	/// <summary>
	/// Only the newest profile alert is compared, so a test that raises several in a row checks the
	/// latest; TrimEnd drops a trailing carriage return, and Last throws if none was shown.
	/// </summary>
	string LastAlert => Output.Split('\n').Last(l => l.StartsWith("[alert] Profile |")).TrimEnd();

	/// <summary>
	/// Tests check single elements of this saved string with Contains; it reads empty when nothing
	/// was saved.
	/// </summary>
	static string Saved => PlayerPrefs.GetString("LoginInformation", string.Empty);

	/// <summary>
	/// Each field entry is three commands: focus the field, type, then finish the edit with done.
	/// </summary>
	void Type(string field, string text) => Do("tap " + field, "type " + text, "done");

	void SignUp(string first, string last, string mail, string password, string retype)
	{
		// 02_Note switches from the login form to the sign-up form.
		Do("tap 02_Note");
		foreach (var (field, text) in new[] { ("BGFName", first), ("BGLName", last), ("BGEMail", mail), ("BGPassword", password), ("BGRetypePassword", retype) })
		{
			// Empty values are not typed, so that field stays blank for the scene's checks.
			if (text.Length > 0)
			{
				Type(field, text);
			}
		}
		Do("tap 09_Submit");
	}

	void LogIn(string mail, string password)
	{
		Type("BGEMailLI", mail);
		Type("BGPasswordLI", password);
		Do("tap 06_Log In");
	}

	/// <summary>A new start of the game: fresh engine and statics, the same data folder unless another is given, with no
	/// network from the start when offline (the host's --offline).</summary>
	void Restart(string dataPath = null, bool offline = false)
	{
		// Both resets run before the data path and offline flag are set, so these settings apply
		// to the fresh engine.
		EngineHost.Reset();
		ResetStatics();
		if (dataPath != null)
		{
			EngineHost.SetPersistentDataPath(dataPath);
		}
		// Offline is switched on before Start so the scene's start-up already runs with no
		// network.
		if (offline)
		{
			Do("offline");
		}
		Start();
	}

	void Verify(string mail)
	{
		// The link ends in the URL-escaped address ('@' becomes %40), so the pattern escapes the
		// mail the same way; with no logged link the group is empty and the request fails.
		string link = Regex.Match(Output, @"\[mail\] verify (\S+" + Regex.Escape(Uri.EscapeDataString(mail)) + ")").Groups[1].Value;
		using (HttpClient client = new HttpClient())
		{
			// The call blocks so the account is verified before the test goes on.
			client.GetStringAsync(link).GetAwaiter().GetResult();
		}
	}

	[Fact]
	public void SignUpByEMail()
	{
		string mail = NewMail().Replace(".org", ".info");
		Start();
		SignUp("Ann", "Lee", mail, Password, Password);

		// Sign-up shows the 101 alert but not the 100 one, even though the follow-up
		// authentication call returns 100.
		Assert.Contains(Alert("101"), Output);
		Assert.DoesNotContain(Alert("100"), Output);
		Assert.Contains("[service] registration " + mail + " (EMail) -> 101", Output);
		Assert.Contains("[service] authentication " + mail + " -> 100", Output);
		Assert.Equal("MainMenu", Scene);
		Assert.Contains("<Status>LOGIN</Status>", Saved);
		Assert.Contains("<EMailID>" + mail + "</EMailID>", Saved);
	}

	[Fact]
	public void LogInByEMail()
	{
		string mail = NewMail();
		Start();
		// The account is made directly through the service client, so only the login path runs in
		// the scene.
		_WebServiceManager.CreateProfile("Bo", "Ray", mail, Password, "EMail");
		LogIn(mail, Password);

		Assert.Equal(Alert("100"), LastAlert);
		Assert.Equal("MainMenu", Scene);
		Assert.Contains("<FirstName>Bo</FirstName>", Saved);
		Assert.Contains("<RegType>EMail</RegType>", Saved);
	}

	[Fact]
	public void PlayAsGuest()
	{
		Start();
		// Closing the form enters as a guest with GuestPlay still 0; after a restart,
		// 11_RegisterLetter enters too and raises it to 1.
		Do("tap 10_CloseButton");
		Assert.Equal("MainMenu", Scene);
		Assert.Contains("<RegType>Guest</RegType>", Saved);
		Assert.Equal(0, PlayerPrefs.GetInt("GuestPlay", 0));

		Restart();
		Do("tap 11_RegisterLetter");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("GuestPlay", 0));
		Assert.Contains("Guest Play Count", Output);
	}

	[Fact]
	public void ForgotPassword()
	{
		string mail = NewMail();
		Start();
		_WebServiceManager.CreateProfile("Bo", "Ray", mail, Password, "EMail");
		Type("BGEMailLI", mail);
		Do("tap 05_ForgetPassword");

		Assert.Equal(Alert("104"), LastAlert);
		Assert.Contains("[mail] password reset sent to " + mail, Output);
		Assert.Equal("Profile", Scene);
	}

	[Fact]
	public void FacebookLogin()
	{
		string mail = NewMail();
		Start();
		// An account that shares no e-mail cannot sign in.
		Do("facebook Cy Dee -", "tap 10_FacebookLogin");
		Assert.Equal(Alert("306"), LastAlert);
		Assert.Equal("Profile", Scene);

		// The same button, now with an e-mail, registers a Facebook account and enters the menu.
		Do("facebook Cy Dee " + mail, "tap 10_FacebookLogin");
		Assert.Contains("[service] registration " + mail + " (Facebook) -> 101", Output);
		Assert.Equal(Alert("106"), LastAlert);
		Assert.Equal("MainMenu", Scene);
		Assert.Contains("<RegType>Facebook</RegType>", Saved);
	}

	[Fact]
	public void ReturningPlayerEntersAtOnce()
	{
		Start();
		Do("facebook Cy Dee " + NewMail(), "tap 10_FacebookLogin");
		// The Facebook sign-in saved on the first start makes the next start go straight to
		// MainMenu.
		Restart();
		Assert.Equal("MainMenu", Scene);

		// Started offline: enters all the same, with no request to the service.
		int mark = Output.Length;
		Restart(offline: true);
		Assert.Equal("MainMenu", Scene);
		Assert.DoesNotContain("[service]", Output.Substring(mark));
	}

	[Fact]
	public void FormSwitchingAndStudioLink()
	{
		Start();
		Do("tap 02_Note");
		Assert.True(FindAny("SignUp").activeSelf);
		Assert.False(FindAny("Login").activeSelf);

		Do("tap 08_Back", "tap 14_GarviZoLogo");
		Assert.True(FindAny("Login").activeSelf);
		Assert.False(FindAny("SignUp").activeSelf);
		Assert.Contains("[url] http://www.studio.example", Output);
	}

	[Fact]
	public void SignUpChecksRunInOrderAndStopAtTheFirstFault()
	{
		string taken = NewMail();
		Start();
		_WebServiceManager.CreateProfile("Bo", "Ray", taken, Password, "EMail");
		// A 16-letter name fails the length checks: 213 when it is the first name, 214 when it is
		// the last.
		string longName = new string('a', 16);
		// The row order is the check order: each row clears the fault reported by the row before,
		// so e.g. the fifth row, wrong in every field, still expects only 213.
		var cases = new (string first, string last, string mail, string password, string retype, string code)[]
		{
			("", "", "", "", "", "205"),
			("Ann", "", "", "", "", "206"),
			("Ann", "Lee", "", "", "", "202"),
			("Ann", "Lee", "bad", "", "", "203"),
			(longName, longName, "bad", "abc", "x", "213"),
			("Ann", longName, "bad", "abc", "x", "214"),
			("Ann", "Lee", "bad", "abc", "x", "215"),
			("Ann", "Lee", NewMail(), "ab cd", "x", "216"),
			("Ann", "Lee", NewMail(), Password, "other1", "217"),
			("Ann", "Lee", taken, Password, Password, "207"),
		};
		foreach (var c in cases)
		{
			// A restart clears the form between cases, because SignUp skips empty values and would
			// otherwise leave text from the previous case.
			Restart();
			SignUp(c.first, c.last, c.mail, c.password, c.retype);
			Assert.True(Alert(c.code) == LastAlert, c.code + ": " + LastAlert);
			Assert.Equal("Profile", Scene);
		}
		// The form still holds the taken address; resubmitting it offline gives 300 in place of
		// 207.
		Do("offline", "tap 09_Submit");
		Assert.Equal(Alert("300"), LastAlert);
	}

	[Fact]
	public void LogInRejectsWrongPasswordUnknownEMailAndNoConnection()
	{
		string mail = NewMail();
		Start();
		_WebServiceManager.CreateProfile("Bo", "Ray", mail, Password, "EMail");
		foreach (var (login, password, code) in new[] { (mail, "wrong1", "201"), (NewMail(), Password, "204") })
		{
			LogIn(login, password);
			Assert.Equal(Alert(code), LastAlert);
		}
		Do("offline");
		LogIn(mail, Password);
		Assert.Equal(Alert("300"), LastAlert);
		Assert.Equal("Profile", Scene);
	}

	[Fact]
	public void ForgotPasswordNeedsAValidKnownEMail()
	{
		Start();
		foreach (var (mail, code) in new[] { ("bad", "215"), (NewMail(), "204") })
		{
			Type("BGEMailLI", mail);
			Do("tap 05_ForgetPassword");
			Assert.Equal(Alert(code), LastAlert);
		}
		// Neither bad address reaches the service: no forgot_password request is logged.
		Assert.DoesNotContain("forgot_password", Output);
	}

	[Fact]
	public void FacebookLoginEntersAnExistingUserAndFailsWithoutAccount()
	{
		string mail = NewMail();
		Start();
		// With no facebook command given first, the button gives the same 306 as an account
		// without e-mail.
		Do("tap 10_FacebookLogin");
		Assert.Equal(Alert("306"), LastAlert);
		Assert.Equal("Profile", Scene);

		_WebServiceManager.CreateProfile("Cy", "Dee", mail, string.Empty, "Facebook");
		Do("facebook Cy Dee " + mail, "tap 10_FacebookLogin");
		// For a user who already exists, the scene checks existence (207) and signs in instead of
		// registering.
		Assert.Contains("[service] check_user " + mail + " -> 207", Output);
		Assert.Equal(Alert("106"), LastAlert);
		Assert.Equal("MainMenu", Scene);
	}

	/// <summary>Each case signs up (its entry spends the service's one grace check), then starts again: verified by the
	/// link → enters; not verified → time over, back to login, OK resends the link; offline → back to login unchecked.</summary>
	[Fact]
	public void SavedUnverifiedProfileIsCheckedOnEachStart()
	{
		foreach (string branch in new[] { "verified", "unverified", "offline" })
		{
			string mail = NewMail();
			// Each branch uses its own subfolder of DataPath for persistent data.
			Restart(Path.Combine(DataPath, branch));
			SignUp("Ann", "Lee", mail, Password, Password);
			Assert.Equal("MainMenu", Scene);
			if (branch == "verified")
			{
				Verify(mail);
			}
			Restart(offline: branch == "offline");

			// Verification results for this address in log order: the first from entering after
			// sign-up, any later one from the restart.
			string[] checks = Regex.Matches(Output, @"\[service\] user_verification " + Regex.Escape(mail) + @" -> (\d+)").Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(branch == "verified" ? "MainMenu" : "Profile", Scene);
			if (branch != "verified") Assert.Equal(1f, FindAny("ScreenLayout").transform.localScale.x);
			Assert.Contains(branch == "verified" ? "<Status>LOGIN</Status>" : "<Status>logout</Status>", Saved);
			switch (branch)
			{
				case "verified":
					// The check returns 220 before the link is fetched and 120 after.
					Assert.Equal(new[] { "220", "120" }, checks);
					Assert.Contains("<IsVerified>Yes</IsVerified>", Saved);
					break;
				case "unverified":
					Assert.Equal(new[] { "220", "220" }, checks);
					Assert.Equal(Alert("220", "OK!, Cancel"), LastAlert);
					// Answering OK! asks the service to resend the link, which returns 109.
					Do("alert OK!");
					Assert.Equal(Alert("109"), LastAlert);
					Assert.Contains("[service] resend_verifcation " + mail + " -> 109", Output);
					break;
				case "offline":
					// An offline start makes no second check, so only the sign-up's 220 is logged.
					Assert.Equal(new[] { "220" }, checks);
					break;
			}
		}
	}
}
