/*
 * Stand-in for the game's web service: the actions the game's client builds, answered from users kept in memory
 * as JSON {"code":"NNN", ...}, the verification link, and the map service's reverse geocoding from a small table
 * of country boxes. Each request prints one "[service]" line.
 *
 * Codes: 100 logged in, 101 created, 102 profile updated, 103 password changed, 104 password reset sent,
 * 105 device registered, 109 verification link sent, 110 support request received, 111 IP details,
 * 112 statistics, 120 verified, 201 wrong password, 202 no e-mail given, 204 no such user, 205 no first name,
 * 206 no last name, 207 user exists, 220 not verified, 302 profile update refused, 303 password change refused,
 * 309 verification link not sent (already verified), 400 unknown action.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.Json;

namespace GameService
{
	sealed class Service
	{
		// The country the IP lookup reports for any caller (a loopback address has none of its own).
		const string IpCountry = "India";

		// The MD5 the client sends for an empty password (a social-login sign-up).
		const string EmptyPasswordHash = "d41d8cd98f00b204e9800998ecf8427e";

		// The actions on an existing account: each answers 202 without an e-mail, 204 for an unknown one.
		static readonly string[] AccountActions = { "check_user", "authentication", "user_verification", "verify", "resend_verifcation", "profile_update", "forgot_password", "change_password" };

		sealed class User
		{
			public string EMail, FirstName, LastName, PasswordHash, UserID, Created;
			public bool Verified;
			// The grace to verify is the first verification check: an unverified user's first
			// user_verification answers TimeExceed "No", every later one "Yes".
			public bool GraceUsed;
		}

		sealed class Box
		{
			public string Code, Name;
			public double LatMin, LatMax, LonMin, LonMax;

			public Box(string code, string name, double latMin, double latMax, double lonMin, double lonMax)
			{
				Code = code;
				Name = name;
				LatMin = latMin;
				LatMax = latMax;
				LonMin = lonMin;
				LonMax = lonMax;
			}
		}

		// Rough boxes; the first that holds the point wins.
		static readonly Box[] Countries =
		{
			new Box("IN", "India", 6.5, 35.7, 68.0, 97.4),
			new Box("US", "United States", 24.5, 49.4, -125.0, -66.9),
			new Box("GB", "United Kingdom", 49.9, 58.7, -8.2, 1.8),
			new Box("DE", "Germany", 47.3, 55.1, 5.9, 15.0),
			new Box("BR", "Brazil", -33.8, 5.3, -74.0, -34.8),
			new Box("AU", "Australia", -43.7, -10.7, 113.0, 153.7),
		};

		readonly Dictionary<string, User> users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
		int lastUserID;

		public string Answer(Uri url, string clientIp, out string contentType)
		{
			Dictionary<string, string> query = ParseQuery(url.Query);
			lock (users)
			{
				if (url.AbsolutePath.Contains("/geocode/"))
				{
					contentType = "application/xml; charset=utf-8";
					return Geocode(Get(query, "latlng"));
				}
				contentType = "application/json; charset=utf-8";
				Dictionary<string, string> reply = new Dictionary<string, string>();
				string action = url.AbsolutePath == "/verify" ? "verify" : Get(query, "Action");
				if (action.Length == 0)
				{
					action = Get(query, "method");
				}
				string detail = Act(action, query, url.Host, clientIp, reply);
				Console.WriteLine("[service] " + action + (detail.Length == 0 ? "" : " " + detail)
					+ " -> " + reply["code"]);
				return JsonSerializer.Serialize(reply);
			}
		}

		// Fills the reply (its "code" first) and gives the detail for the log line.
		string Act(string action, Dictionary<string, string> q, string host, string clientIp, Dictionary<string, string> reply)
		{
			string email = Get(q, "EmailID");
			User user;
			users.TryGetValue(email, out user);
			if (user == null && Array.IndexOf(AccountActions, action) >= 0)
			{
				reply["code"] = email.Length == 0 ? "202" : "204";
				return email;
			}
			switch (action)
			{
				case "check_user":
					reply["code"] = "207";
					return email;
				case "registration":
					string type = Get(q, "ProfileType");
					if (email.Length == 0) reply["code"] = "202";
					else if (user != null) reply["code"] = "207";
					else if (Get(q, "Firstname").Length == 0) reply["code"] = "205";
					else if (Get(q, "Lastname").Length == 0) reply["code"] = "206";
					else
					{
						string hash = Get(q, "Passcode").ToLowerInvariant();
						user = new User();
						user.EMail = email;
						user.FirstName = Get(q, "Firstname");
						user.LastName = Get(q, "Lastname");
						user.PasswordHash = hash;
						user.UserID = (++lastUserID).ToString(CultureInfo.InvariantCulture);
						user.Created = DateTime.UtcNow.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
						user.Verified = type == "Facebook" || hash.Length == 0 || hash == EmptyPasswordHash;
						users[email] = user;
						reply["code"] = "101";
						reply["UserID"] = user.UserID;
						if (!user.Verified)
						{
							SendVerification(host, email);
						}
					}
					return email + " (" + type + ")";
				case "authentication":
					if (!string.Equals(user.PasswordHash, Get(q, "Passcode"), StringComparison.OrdinalIgnoreCase)) reply["code"] = "201";
					else
					{
						reply["code"] = "100";
						reply["UserID"] = user.UserID;
						reply["EmailID"] = user.EMail;
						reply["Firstname"] = user.FirstName;
						reply["Lastname"] = user.LastName;
						reply["datetime"] = user.Created;
						reply["Verified"] = user.Verified ? "Yes" : "No";
					}
					return email;
				case "user_verification":
				case "verify":
					if (action == "verify")
					{
						user.Verified = true;
					}
					reply["code"] = user.Verified ? "120" : "220";
					reply["Verified"] = user.Verified ? "Yes" : "No";
					reply["TimeExceed"] = !user.Verified && user.GraceUsed ? "Yes" : "No";
					if (action == "user_verification" && !user.Verified)
					{
						user.GraceUsed = true;
					}
					return email;
				case "resend_verifcation":
					if (user.Verified) reply["code"] = "309";
					else
					{
						SendVerification(host, email);
						reply["code"] = "109";
					}
					return email;
				case "profile_update":
					string id = Get(q, "UserID");
					if ((id.Length > 0 && id != user.UserID) || Get(q, "Firstname").Length == 0 || Get(q, "Lastname").Length == 0) reply["code"] = "302";
					else
					{
						user.FirstName = Get(q, "Firstname");
						user.LastName = Get(q, "Lastname");
						reply["code"] = "102";
					}
					return email + " " + Get(q, "Firstname") + " " + Get(q, "Lastname");
				case "forgot_password":
					Console.WriteLine("[mail] password reset sent to " + email);
					reply["code"] = "104";
					return email;
				case "change_password":
					string userId = Get(q, "UserID");
					if (userId.Length > 0 && userId != user.UserID) reply["code"] = "303";
					else if (!string.Equals(user.PasswordHash, Get(q, "Current"), StringComparison.OrdinalIgnoreCase)) reply["code"] = "201";
					else
					{
						user.PasswordHash = Get(q, "New").ToLowerInvariant();
						reply["code"] = "103";
					}
					return email;
				case "device_details":
					reply["code"] = "105";
					return email + " " + Get(q, "Platform") + " " + Get(q, "GameID");
				case "user_support":
					reply["code"] = "110";
					return email + " \"" + Get(q, "Comments") + "\"";
				case "ip2details":
					reply["code"] = "111";
					reply["query"] = clientIp;
					reply["country"] = IpCountry;
					return clientIp;
				case "GetStatistics":
					int verified = 0;
					foreach (User u in users.Values)
					{
						if (u.Verified) verified++;
					}
					reply["code"] = "112";
					reply["Users"] = users.Count.ToString(CultureInfo.InvariantCulture);
					reply["VerifiedUsers"] = verified.ToString(CultureInfo.InvariantCulture);
					return string.Empty;
				default:
					reply["code"] = "400";
					return string.Empty;
			}
		}

		static void SendVerification(string host, string email)
		{
			Console.WriteLine("[mail] verify http://" + host + "/verify?EmailID=" + Uri.EscapeDataString(email));
		}

		// "lat,lon"; a culture with a decimal comma sends "12,5,77,3", read as 12.5 and 77.3.
		static string Geocode(string latlng)
		{
			string[] p = latlng.Split(',');
			double lat, lon;
			string status = "INVALID_REQUEST";
			Box found = null;
			if (p.Length == 2 && double.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
				&& double.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
			{
				found = Array.Find(Countries, b => lat >= b.LatMin && lat <= b.LatMax && lon >= b.LonMin && lon <= b.LonMax);
				status = found == null ? "ZERO_RESULTS" : "OK";
			}
			Console.WriteLine("[service] geocode " + latlng + " -> " + (found == null ? status : found.Code));
			string result = found == null ? string.Empty :
				"<result><type>country</type><type>political</type><formatted_address>" + found.Name + "</formatted_address>"
				+ "<address_component><long_name>" + found.Name + "</long_name><short_name>" + found.Code + "</short_name>"
				+ "<type>country</type><type>political</type></address_component></result>";
			return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<GeocodeResponse><status>" + status + "</status>" + result + "</GeocodeResponse>\n";
		}

		static string Get(Dictionary<string, string> q, string name)
		{
			string value;
			return q.TryGetValue(name, out value) ? value.Trim() : string.Empty;
		}

		// Form-style decoding: "+" is a space, as the client's URL escaping writes it.
		static Dictionary<string, string> ParseQuery(string query)
		{
			Dictionary<string, string> q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string pair in query.TrimStart('?').Split('&'))
			{
				if (pair.Length == 0)
				{
					continue;
				}
				int eq = pair.IndexOf('=');
				string name = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
				q[WebUtility.UrlDecode(name)] = WebUtility.UrlDecode(value);
			}
			return q;
		}
	}
}
