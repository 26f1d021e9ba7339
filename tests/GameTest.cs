using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: one stand-in service for the run (reached through HTTP_PROXY, as the README starts it), and for
/// each test a fresh engine, fresh statics, a fresh data folder and the console captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly GameService.Server service = StartService();
	static bool registered;
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	static GameService.Server StartService()
	{
		GameService.Server server = GameService.Server.Start();
		Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.Port);
		return server;
	}

	protected GameTest()
	{
		Console.SetOut(output);
		EngineHost.Reset();
		ResetStatics();
		if (!registered)
		{
			Scenes.RegisterAll();
			registered = true;
		}
		EngineHost.SetPersistentDataPath(DataPath);
	}

	/// <summary>Every static of the game and of the SDK stand-ins back to its first value, as at a new start.</summary>
	protected static void ResetStatics()
	{
		IEnumerable<Type> types = typeof(PGS).Assembly.GetTypes()
			.Concat(typeof(FuseAPI).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")));
		foreach (Type type in types.Where(t => !t.IsGenericTypeDefinition))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsInitOnly && !field.IsLiteral)
				{
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			if (type.TypeInitializer != null)
			{
				// Reflection runs a type initializer once only; a direct call runs it again.
				DynamicMethod rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
	}

	/// <summary>Loads a scene as a new start of the game would (the first scene by default).</summary>
	protected void Start(string scene = null)
	{
		EngineHost.LoadScene(scene ?? _PGS.SceneName);
		EngineHost.Tick();
	}

	/// <summary>Runs host commands, one a line, as a person would type them.</summary>
	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Commands.Execute(command);
		}
	}

	protected string Output => output.ToString();

	/// <summary>The output's lines that start with the prefix, in order.</summary>
	protected string[] Lines(string prefix) => Output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(prefix)).ToArray();

	protected static string Scene => Application.loadedLevelName;

	/// <summary>The first live object of that name, active or not.</summary>
	protected static GameObject FindAny(string name) => EngineHost.Objects.FirstOrDefault(go => go.name == name);

	protected static string TextOf(string name) => FindAny(name).GetComponent<TextMesh>().text;

	public void Dispose()
	{
		Console.SetOut(console);
		EngineHost.Reset();
	}
}
