/*
 * Assets in the Resources folder that the engine library loads by path: the message box parts (button and tint
 * prefabs, the model whose two child meshes are the box and the button, their materials, the fonts of the texts).
 */
using UnityEngine;

public static partial class Scenes
{
	static void RegisterSharedAssets()
	{
		// The model: first child the box background (4 x 2), second child the button (1.2 x 0.5).
		EngineHost.RegisterAsset("_Models/UI/Comman/uiMesMassgae", EngineHost.Prefab("uiMesMassgae", root =>
		{
			ModelMesh("Background", root, 4, 2);
			ModelMesh("Button", root, 1.2f, 0.5f);
		}));
		EngineHost.RegisterAsset("_Models/UI/Comman/Materials/uiMatMessageBackground", new Material { name = "uiMatMessageBackground" });
		EngineHost.RegisterAsset("_Models/UI/Comman/Materials/uiMatMessageButton", new Material { name = "uiMatMessageButton" });
		EngineHost.RegisterAsset("Prefabs/Engine/TintScreen", EngineHost.Prefab("TintScreen", root =>
		{
			root.AddComponent<MeshFilter>();
			root.AddComponent<MeshRenderer>();
		}));
		EngineHost.RegisterAsset("Prefabs/Engine/MessageButton", EngineHost.Prefab("MessageButton", root =>
		{
			root.AddComponent<MeshFilter>();
			root.AddComponent<MeshRenderer>();
			root.AddComponent<MessageButton>();
		}));
		EngineHost.RegisterAsset("Fonts/Message", new Font { name = "Message", material = new Material { name = "Message" } });
		EngineHost.RegisterAsset("Fonts/MessageButtonText", new Font { name = "MessageButtonText", material = new Material { name = "MessageButtonText" } });
	}

	/// <summary>A child carrying a MeshFilter whose mesh has bounds of that size; returns the child.</summary>
	static GameObject ModelMesh(string name, GameObject parent, float width, float height)
	{
		Mesh mesh = new Mesh();
		mesh.bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
		GameObject go = Obj(name, parent);
		go.AddComponent<MeshFilter>().mesh = mesh;
		return go;
	}
}
