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
	}

	public enum HTTPVerb
	{
		GET
	}

	public static class Utils
	{
		// Prints the dictionary (the only thing callers pass) as key=value pairs on one line.
		public static void logObject(object obj)
		{
			IDictionary dict = (IDictionary)obj;
			List<string> pairs = new List<string>();
			foreach (DictionaryEntry e in dict)
			{
				pairs.Add(e.Key + "=" + e.Value);
			}
			Console.WriteLine("[log] {" + string.Join(", ", pairs) + "}");
		}
	}
}
