/*
 * Stand-in for the engine's bridge to Android Java classes and objects. Off the device there is no Java: each call
 * prints a "[java]" line with its arguments and returns the type's default value.
 */
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Console.WriteLine("[java] new " + className + "(" + Args(args) + ")");
		}

		internal AndroidJavaObject(string className, bool isClass)
		{
			this.className = className;
			Console.WriteLine("[java] class " + className);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Console.WriteLine("[java] " + className + "." + fieldName);
			return default(FieldType);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Console.WriteLine("[java] " + className + "." + methodName + "(" + Args(args) + ")");
			return default(ReturnType);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Console.WriteLine("[java] " + className + "." + methodName + "(" + Args(args) + ")");
			return default(ReturnType);
		}

		public void Dispose()
		{
		}

		static string Args(object[] args)
		{
			return string.Join(", ", args.Select(a => a == null ? "null" : a is string ? "\"" + a + "\"" : a.ToString()));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
		}
	}
}
