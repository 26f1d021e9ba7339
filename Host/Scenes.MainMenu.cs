/*
 * MainMenu (build index 0): the title menu, its Play and Score buttons.
 */
using UnityEngine;

public static partial class Scenes
{
	static void BuildMainMenu()
	{
		Cameras();
		Obj("MainMenu").AddComponent<MainMenu>();
		NotifyButton("Play", null, 0, 0, "Play");
		NotifyButton("Score", null, 0, -2, "Score");
	}
}
