/*
 * The commands a person gives the device, one a line: taps and holds on the screen, the Back key,
 * the on-screen keyboard, alert and OnGUI buttons, time, network, backgrounding, location and the sign-in account,
 * plus a look at the screen's texts, an object's position and the saved PlayerPrefs. Each command that acts ends with
 * a few frames, so its effects show.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Commands
{
	/// <summary>Frames run after each command.</summary>
	const int AfterFrames = 3;

	/// <summary>True after the command just run was `quit`.</summary>
	public static bool QuitAsked { get; private set; }

	public static void Execute(string line)
	{
		QuitAsked = false;
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		int space = line.IndexOf(' ');
		string name = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		switch (name.ToLowerInvariant())
		{
			case "tap":
				Vector2 point;
				if (Target(rest, out point))
				{
					Press(point, 1);
				}
				break;
			case "hold":
				// The seconds are the last word; what comes before is the target.
				int last = rest.LastIndexOf(' ');
				float seconds;
				if (!Number(last < 0 ? rest : rest.Substring(last + 1), out seconds))
				{
					Console.WriteLine("[host] hold needs the seconds: hold [NAME | X,Y] SECONDS");
					return;
				}
				if (Target(last < 0 ? string.Empty : rest.Substring(0, last), out point))
				{
					Press(point, Math.Max(1, (int)Math.Round(seconds / EngineHost.FrameTime)));
				}
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(rest, true, out key))
				{
					Console.WriteLine("[host] no key " + rest);
					return;
				}
				EngineHost.PressKey(key);
				break;
			case "type":
				if (EngineHost.Keyboard == null)
				{
					Console.WriteLine("[host] no keyboard is open");
					return;
				}
				EngineHost.Keyboard.text = rest;
				break;
			case "done":
				if (EngineHost.Keyboard == null)
				{
					Console.WriteLine("[host] no keyboard is open");
					return;
				}
				EngineHost.KeyboardDone();
				break;
			case "alert":
				EtceteraAndroidManager.PressAlertButton(rest);
				break;
			case "gui":
				EngineHost.ClickGui(rest);
				break;
			case "wait":
				if (!Number(rest, out seconds))
				{
					Console.WriteLine("[host] wait needs the seconds");
					return;
				}
				EngineHost.Run(seconds);
				break;
			case "online":
				EngineHost.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
				break;
			case "offline":
				EngineHost.SetReachability(NetworkReachability.NotReachable);
				break;
			case "background":
				// No frame runs while the app is in the background.
				EngineHost.SetApplicationPause(true);
				EngineHost.SetApplicationPause(false);
				break;
			case "location":
				string[] fix = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				float lat, lon;
				if (fix.Length != 2 || !Number(fix[0], out lat) || !Number(fix[1], out lon))
				{
					Console.WriteLine("[host] location needs LAT LON");
					return;
				}
				EngineHost.SetLocation(lat, lon);
				break;
			case "facebook":
				string[] account = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (account.Length != 3)
				{
					Console.WriteLine("[host] facebook needs FIRST LAST EMAIL");
					return;
				}
				FacebookAndroid.SetAccount(account[0], account[1], account[2]);
				break;
			case "show":
				Show();
				return;
			case "where":
				GameObject go = Find(rest, false);
				if (go == null)
				{
					Console.WriteLine("[host] no active object " + rest);
					return;
				}
				Vector3 p = go.transform.position;
				Console.WriteLine(FormattableString.Invariant($"[where] {go.name} {p.x},{p.y},{p.z}"));
				return;
			case "prefs":
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.xml");
				Console.WriteLine(File.Exists(file) ? File.ReadAllText(file).TrimEnd() : "[host] no PlayerPrefs yet");
				return;
			case "quit":
				QuitAsked = true;
				return;
			default:
				Console.WriteLine("[host] unknown command: " + name);
				return;
		}
		Frames(AfterFrames);
	}

	/// <summary>Presses over the point for that many frames, then releases it for one frame.</summary>
	static void Press(Vector2 point, int frames)
	{
		EngineHost.SetMouse(point, true);
		Frames(frames);
		EngineHost.SetMouse(point, false);
		Frames(1);
	}

	/// <summary>The screen point of "X,Y", of the named (else tagged) active object's collider, or of empty space.</summary>
	static bool Target(string text, out Vector2 point)
	{
		point = Vector2.zero;
		string[] xy = text.Split(',');
		float x, y;
		if (xy.Length == 2 && Number(xy[0], out x) && Number(xy[1], out y))
		{
			point = new Vector2(x, y);
			return true;
		}
		if (text.Length == 0)
		{
			// Empty space: a corner no active collider covers.
			foreach (Vector2 corner in new Vector2[] { new Vector2(-1000, -1000), new Vector2(1000, -1000), new Vector2(-1000, 1000), new Vector2(1000, 1000) })
			{
				RaycastHit hit;
				if (!Physics.Raycast(Camera.main.ScreenPointToRay(corner), out hit))
				{
					point = corner;
					return true;
				}
			}
			Console.WriteLine("[host] no empty space");
			return false;
		}
		GameObject go = Find(text, false) ?? Find(text, true);
		if (go == null)
		{
			Console.WriteLine("[host] no active object " + text);
			return false;
		}
		point = new Vector2(go.transform.position.x, go.transform.position.y);
		return true;
	}

	/// <summary>The first active object of that name (or tag), one with an enabled collider first.</summary>
	static GameObject Find(string text, bool byTag)
	{
		GameObject found = null;
		foreach (GameObject go in EngineHost.Objects)
		{
			if (go == null || !go.activeInHierarchy || (byTag ? go.tag != text : go.name != text))
			{
				continue;
			}
			Collider collider = go.GetComponent<Collider>();
			if (collider != null && collider.enabled)
			{
				return go;
			}
			if (found == null)
			{
				found = go;
			}
		}
		return found;
	}

	/// <summary>The loaded scene and every active TextMesh, "name: text".</summary>
	static void Show()
	{
		Console.WriteLine("[show] scene " + Application.loadedLevelName);
		foreach (GameObject go in EngineHost.Objects)
		{
			TextMesh mesh = go == null || !go.activeInHierarchy ? null : go.GetComponent<TextMesh>();
			if (mesh != null)
			{
				Console.WriteLine("[show] " + go.name + ": " + (mesh.text ?? string.Empty).Replace("\n", "\\n"));
			}
		}
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineHost.Tick();
		}
	}

	static bool Number(string text, out float value)
	{
		return float.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
