using UnityEngine;

/// <summary>
/// A message with buttons; a press hides the popup and calls that button's action.
/// </summary>
public class PopupDisplay : MonoBehaviour {
	static PopupDisplay instance;
	string[] lines;
	string[] buttons;
	System.Action[] actions;

	public static PopupDisplay Instance {
		get {
			if (!instance)
				instance = new GameObject ("PopupDisplay").AddComponent<PopupDisplay> ();
			return instance;
		}
	}

	protected void Show(string[] lines, string[] buttons, System.Action[] actions){
		this.lines = lines;
		this.buttons = buttons;
		this.actions = actions;
	}

	public void Message(string message, string button, System.Action action){
		Show (new[] { message }, new[] { button }, new[] { action });
	}

	public void Message(string line1, string line2, string button, System.Action action){
		Show (new[] { line1, line2 }, new[] { button }, new[] { action });
	}

	public void Message(string message, string button1, string button2, System.Action action1, System.Action action2){
		Show (new[] { message }, new[] { button1, button2 }, new[] { action1, action2 });
	}

	public void Message(string message, string button1, string button2, string button3, System.Action action1, System.Action action2, System.Action action3){
		Show (new[] { message }, new[] { button1, button2, button3 }, new[] { action1, action2, action3 });
	}

	void OnGUI(){
		if (lines == null)
			return;
		GUILayout.BeginArea (new Rect (20, 300, 600, 360));
		foreach (string line in lines)
			GUILayout.Label (line);
		for (int i = 0; i < buttons.Length; i++) {
			if (GUILayout.Button (buttons [i])) {
				lines = null;
				actions [i] ();
				break;
			}
		}
		GUILayout.EndArea ();
	}
}
