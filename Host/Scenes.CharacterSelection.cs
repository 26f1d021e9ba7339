/*
 * The CharacterSelection scene: the seven leaders with their lights, the developer-info panel, the leaderboard prefab
 * and the Buttons for sharing, the leaderboard and Play (MainMenu).
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Registered as CharacterSelection in RegisterAll; the objects below are made at the root
	/// unless a parent is passed.
	/// </summary>
	static void BuildCharacterSelection()
	{
		Cameras();
		// The leaderboard is built as a prefab and only handed to CharacterSelect; it holds a
		// title and a Button that posts CloseLeaderBoard.
		GameObject leaderBoard = EngineHost.Prefab("LeaderBoard", root =>
		{
			Text("Title", root, 12, -2, "Leaderboard");
			NotifyButton("CloseLeaderBoard", root, 12, -5, "CloseLeaderBoard");
		});

		CharacterSelect select = Obj("CharacterSelect").AddComponent<CharacterSelect>();
		select.red_Light = new Material();
		select.LeaderBoardPrefab = leaderBoard;
		string[] names = { "Modi", "Rahul", "Arvind", "JayLalitha", "Mamta", "Nitish", "Mulayam" };
		GameObject[] leaders = new GameObject[names.Length];
		GameObject[] lights = new GameObject[names.Length];
		// The leaders sit in one row 4 apart, from x -12 to 12 at y 5 (i = 3 gives x 0), each
		// tagged with its own name, with its light 3 units above it.
		for (int i = 0; i < names.Length; i++)
		{
			leaders[i] = Tappable(names[i], null, -12 + 4 * i, 5, names[i]);
			leaders[i].AddComponent<MeshRenderer>();
			lights[i] = Obj("light_" + names[i], null, -12 + 4 * i, 8);
			lights[i].AddComponent<MeshRenderer>();
		}
		// The fields are assigned in the order of the names array, so reordering that array would
		// hand each field a different leader.
		select.go_Modi = leaders[0];
		select.go_Rahul = leaders[1];
		select.go_Arvind = leaders[2];
		select.go_JayLalitha = leaders[3];
		select.go_Mamta = leaders[4];
		select.go_Nitish = leaders[5];
		select.go_Mulayam = leaders[6];
		select.light_Modi = lights[0];
		select.light_Rahul = lights[1];
		select.light_Arvind = lights[2];
		select.light_JayLalitha = lights[3];
		select.light_Mamta = lights[4];
		select.light_Nitish = lights[5];
		select.light_Mulayam = lights[6];

		// The panel's three tappables are its children, so the whole group moves with the panel's
		// position at y -10; their tags are used exactly as spelled.
		Tappable("DeveloperInfo", null, -12, -5, "developerInfo");
		GameObject info = Obj("DeveloperInfoPanel", null, 0, -10);
		Text("InfoText", info, 0, 3, "Developer info");
		Tappable("CloseDeveloperInfo", info, -4, 0, "CloseDeveloperInfo");
		Tappable("Support", info, 0, 0, "SuppoortClicked");
		Tappable("StudioLink", info, 4, 0, "garvizoclick");
		select.developerInfoObject = info;

		NotifyButton("Share", null, -8, -5, "Sharing");
		NotifyButton("LeaderBoardButton", null, -4, -5, "OpenLeaderBoardGlobal");
		Obj("MainMenu").AddComponent<MainMenu>();
		NotifyButton("Play", null, 4, -5, "Play");
	}
}
