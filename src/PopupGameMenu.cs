using UnityEngine;

/// <summary>
/// A message and one button a level, "Level 1" to "Level N"; a press calls that level's action.
/// </summary>
public class PopupGameMenu : PopupDisplay {
	static PopupGameMenu menu;

	public static new PopupGameMenu Instance {
		get {
			if (!menu)
				menu = new GameObject ("PopupGameMenu").AddComponent<PopupGameMenu> ();
			return menu;
		}
	}

	public void Message(string message, int levels, params System.Action[] actions){
		string[] buttons = new string[levels];
		for (int i = 0; i < levels; i++)
			buttons [i] = "Level " + (i + 1);
		Show (new[] { message }, buttons, actions);
	}
}
