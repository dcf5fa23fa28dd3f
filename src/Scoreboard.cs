using UnityEngine;

/// <summary>
/// Shows the score and a countdown clock; made on first use, and again after a scene reload.
/// </summary>
public class Scoreboard : MonoBehaviour {
	static Scoreboard instance;
	bool showScore;
	bool showClock;
	int score;
	int secondsLeft;
	System.Action clockStopped;

	public static Scoreboard Instance(){
		if (!instance)
			instance = new GameObject ("Scoreboard").AddComponent<Scoreboard> ();
		return instance;
	}

	public void TurnOnScore(){
		showScore = true;
	}

	public void TurnOnClock(){
		showClock = true;
	}

	public void Score(int score){
		this.score = score;
	}

	/// <summary>
	/// Counts down a second at a time; at 0:00 the callback runs once.
	/// </summary>
	public void StartClock(int seconds, int minutes, System.Action callback){
		secondsLeft = minutes * 60 + seconds;
		clockStopped = callback;
		CancelInvoke ("Tick");
		InvokeRepeating ("Tick", 1, 1);
	}

	void Tick(){
		secondsLeft--;
		if (secondsLeft > 0)
			return;
		CancelInvoke ("Tick");
		clockStopped ();
	}

	void OnGUI(){
		GUILayout.BeginArea (new Rect (20, 20, 300, 60));
		if (showScore)
			GUILayout.Label ("Score: " + score);
		if (showClock)
			GUILayout.Label ("Time: " + secondsLeft / 60 + ":" + (secondsLeft % 60).ToString ("00"));
		GUILayout.EndArea ();
	}
}
