/*
 * Stand-in for the core of a third-party Android plugin suite (its error type, HTTP verb and logging helper),
 * shared by the dialog, sign-in, billing and ad stand-ins.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prime31
{
	public class P31Error
	{
		public P31Error(string message)
		{
			this.message = message;
		}

		public string message { get; private set; }

		public override string ToString()
		{
			return message;
		}
	}

	public enum HTTPVerb
	{
		GET
	}

	public static class Utils
	{
		// Prints a dictionary as key=value pairs, anything else as its text, on one line.
		public static void logObject(object obj)
		{
			IDictionary dict = obj as IDictionary;
			if (dict == null)
			{
				Console.WriteLine("[log] " + (obj == null ? "null" : obj.ToString()));
				return;
			}
			List<string> pairs = new List<string>();
			foreach (DictionaryEntry e in dict)
			{
				pairs.Add(e.Key + "=" + e.Value);
			}
			Console.WriteLine("[log] {" + string.Join(", ", pairs) + "}");
		}
	}
}
