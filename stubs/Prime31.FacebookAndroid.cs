/*
 * Stand-in for a third-party Android plugin's social sign-in (login, publish permission, graph requests, image
 * posts). It logs in only with the account the host gave it through FacebookAndroid.SetAccount; each call prints
 * a "[facebook]" line and its events fire at once.
 */
using System;
using System.Collections.Generic;
using Prime31;

public enum FacebookSessionDefaultAudience
{
	Everyone
}

public static class FacebookAndroid
{
	internal static string firstName, lastName, email;
	internal static bool loggedIn;

	// Host side: the account a login opens a session for; a null or empty e-mail means no account, "-" an account that
	// does not share its e-mail.
	public static void SetAccount(string first, string last, string email)
	{
		firstName = first;
		lastName = last;
		FacebookAndroid.email = email;
		Console.WriteLine("[facebook] account " + (string.IsNullOrEmpty(email) ? "none" : first + " " + last + " <" + email + ">"));
	}

	public static void init(bool printDebugInfo)
	{
		Console.WriteLine("[facebook] init");
	}

	public static bool isSessionValid()
	{
		Console.WriteLine("[facebook] session valid: " + loggedIn);
		return loggedIn;
	}

	public static void logout()
	{
		loggedIn = false;
		Console.WriteLine("[facebook] logout");
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		if (string.IsNullOrEmpty(email))
		{
			Console.WriteLine("[facebook] login (" + string.Join(", ", permissions) + ") -> failed, no account");
			FacebookManager.LoginFailed(new P31Error("no account to log in with"));
			return;
		}
		loggedIn = true;
		Console.WriteLine("[facebook] login (" + string.Join(", ", permissions) + ") -> " + email);
		FacebookManager.SessionOpened();
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		Console.WriteLine("[facebook] reauthorize (" + string.Join(", ", permissions) + ") -> " + (loggedIn ? "granted" : "failed, not logged in"));
		if (loggedIn)
		{
			FacebookManager.ReauthorizationSucceeded();
		}
		else
		{
			FacebookManager.ReauthorizationFailed(new P31Error("not logged in"));
		}
	}
}

public class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<P31Error> loginFailedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<P31Error> reauthorizationFailedEvent;

	internal static void SessionOpened()
	{
		if (sessionOpenedEvent != null) sessionOpenedEvent();
	}

	internal static void LoginFailed(P31Error error)
	{
		if (loginFailedEvent != null) loginFailedEvent(error);
	}

	internal static void ReauthorizationSucceeded()
	{
		if (reauthorizationSucceededEvent != null) reauthorizationSucceededEvent();
	}

	internal static void ReauthorizationFailed(P31Error error)
	{
		if (reauthorizationFailedEvent != null) reauthorizationFailedEvent(error);
	}
}

public class Facebook
{
	static readonly Facebook theInstance = new Facebook();

	public static Facebook instance
	{
		get { return theInstance; }
	}

	// Answers the account's id, names and e-mail, if it shares one (the caller asks only for "me?fields=...").
	public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
	{
		string error = FacebookAndroid.loggedIn ? null : "not logged in";
		Console.WriteLine("[facebook] graph " + httpMethod + " " + graphPath + " -> " + (error ?? "ok"));
		if (error != null)
		{
			completionHandler(error, null);
			return;
		}
		Dictionary<string, object> user = new Dictionary<string, object>();
		user["id"] = "100001";
		user["first_name"] = FacebookAndroid.firstName;
		user["last_name"] = FacebookAndroid.lastName;
		if (FacebookAndroid.email != "-")
		{
			user["email"] = FacebookAndroid.email;
		}
		user["name"] = FacebookAndroid.firstName + " " + FacebookAndroid.lastName;
		completionHandler(null, user);
	}

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		string error = FacebookAndroid.loggedIn ? null : "not logged in";
		Console.WriteLine("[facebook] post image " + image.Length + " bytes | " + message + " -> " + (error ?? "posted"));
		if (error != null)
		{
			completionHandler(error, null);
			return;
		}
		Dictionary<string, object> result = new Dictionary<string, object>();
		result["id"] = "1";
		completionHandler(null, result);
	}
}
