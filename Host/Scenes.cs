/*
 * The scenes and prefabs, built as code: each builder makes the GameObjects, components and field values that the
 * game's scripts read, as the engine's scene files would. One file per scene (Scenes.NAME.cs); shared parts here.
 */
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		RegisterSharedAssets();
		EngineHost.RegisterScene("MainMenu", BuildMainMenu);
		EngineHost.RegisterScene("Profile", BuildProfile);
		EngineHost.RegisterScene("CharacterSelection", BuildCharacterSelection);
		EngineHost.RegisterScene("Menu", BuildMenu);
		EngineHost.RegisterScene("GamePlay", BuildGamePlay);
	}

	/// <summary>A GameObject under parent (or at the root) at a local position, with an optional tag.</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null)
		{
			go.tag = tag;
		}
		return go;
	}

	/// <summary>A box collider of the given size on the object; returns the object.</summary>
	public static GameObject Box(GameObject go, float width = 1, float height = 1, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>A tappable object: named, at a position, with a collider.</summary>
	public static GameObject Tappable(string name, GameObject parent, float x, float y, string tag = null)
	{
		return Box(Obj(name, parent, x, y, 0, tag));
	}

	/// <summary>An object with a TextMesh showing the text.</summary>
	public static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>A Button component that posts the notification when its collider is tapped.</summary>
	public static GameObject NotifyButton(string name, GameObject parent, float x, float y, string notification, string tag = null)
	{
		GameObject go = Tappable(name, parent, x, y, tag);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Button>().FunctionName = notification;
		return go;
	}

	/// <summary>The background music: AudioInBG with its source and its GamePlay and GameOver clips.</summary>
	static void BackgroundMusic()
	{
		GameObject music = Obj("AudioInBG");
		music.AddComponent<AudioSource>();
		AudioInBG inBG = music.AddComponent<AudioInBG>();
		inBG.GamePlay = new AudioClip("GamePlay");
		inBG.GameOver = new AudioClip("GameOver");
	}

	/// <summary>The two cameras every scene has: MainCamera and GUICamera.</summary>
	public static void Cameras()
	{
		Obj("Main Camera", null, 0, 0, -10, "MainCamera").AddComponent<Camera>();
		Obj("GUI Camera", null, 0, 0, -10, "GUICamera").AddComponent<Camera>();
	}
}
