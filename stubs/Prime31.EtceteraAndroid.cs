/*
 * Stand-in for a third-party Android plugin's device dialogs: alerts, a progress dialog, the e-mail composer and
 * the review prompt. Each call prints a line. Open alerts stack as on the device (the newest on top); the host
 * presses a button of the top one with EtceteraAndroidManager.PressAlertButton.
 */
using System;
using System.Collections.Generic;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		EtceteraAndroidManager.Open(title, message, new[] { positiveButton });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		EtceteraAndroidManager.Open(title, message, new[] { positiveButton, negativeButton });
	}

	public static void showProgressDialog(string title, string message)
	{
		Console.WriteLine("[alert] progress " + title + " | " + message);
	}

	public static void hideProgressDialog()
	{
		Console.WriteLine("[alert] progress hidden");
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Console.WriteLine("[alert] e-mail composer to " + toAddress + " | " + subject + " | " + text);
	}

	public static void resetAskForReview()
	{
		Console.WriteLine("[alert] review prompt reset");
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Console.WriteLine("[alert] review prompt " + title + " | " + message);
	}
}

public class EtceteraAndroidManager
{
	static readonly List<string[]> openAlerts = new List<string[]>();

	public static event Action<string> alertButtonClickedEvent;

	// Host side: presses a button of the alert on top, which closes it and raises alertButtonClickedEvent.
	public static void PressAlertButton(string label)
	{
		if (openAlerts.Count == 0 || Array.IndexOf(openAlerts[openAlerts.Count - 1], label) < 0)
		{
			Console.WriteLine("[alert] no open alert has the button " + label);
			return;
		}
		openAlerts.RemoveAt(openAlerts.Count - 1);
		Console.WriteLine("[alert] pressed " + label);
		if (alertButtonClickedEvent != null)
		{
			alertButtonClickedEvent(label);
		}
	}

	internal static void Open(string title, string message, string[] buttons)
	{
		openAlerts.Add(buttons);
		Console.WriteLine("[alert] " + title + " | " + message + " | " + string.Join(", ", buttons));
	}
}
