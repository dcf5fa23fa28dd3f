/*
 * Drives the BallBounce scene through scripted input and checks the pieces, ball, score line and
 * saved level. Each test saves a level and starts the scene through StartAt, sends drag, tap,
 * enter, exit and wait commands, then reads object positions and the drawn GUI text joined by " |
 * ".
 */
using UnityEngine;
using Xunit;

public class BallBounceTests {
	static Vector3 Position(string name) => GameObject.Find(name).transform.position;

	static void StartAt(int level, params string[] commands) => Play.At("BallBounce", level, "ballbounce", commands);

	[Fact]
	public void PiecesDragTapsPushAndGoalsScoreUntilTheClockEnds() {
		// Read before the run so the award is checked as a difference: 10 are added when the 30
		// second clock ends.
		int points = PlayerPrefs.GetInt("SpendablePoints");
		StartAt(0);
		Assert.Equal("Score: 0 | Time: 0:30", Play.Gui);
		Assert.NotNull(GameObject.Find("piece01"));
		// Level 0 builds only piece0x objects; piece11 appears once level 1 loads, as the last
		// assert checks.
		Assert.Null(GameObject.Find("piece11"));

		// The drag starts where piece00 sits, so it carries the piece to the drop point, here (1,
		// 2, 20).
		Game.Do("drag 176 576 416 672");
		Assert.Equal(new Vector3(1, 2, 20), Position("piece00"));
		Game.Do("tap 320 480");
		Assert.Equal(new Vector2(0, 6), GameObject.Find("ball").GetComponent<Rigidbody2D>().velocity);

		GameObject.Find("ball").transform.position = new Vector3(0, 4, 20);
		Game.Do("enter goal ball");
		Assert.Null(GameObject.Find("ball"));
		// The scoring ball is destroyed and a clone respawns at (0, -3, 20), while the score goes
		// from 0 to 1.
		Assert.Equal(new Vector3(0, -3, 20), Position("ball(Clone)"));
		Assert.Equal("Score: 1 | Time: 0:30", Play.Gui);
		GameObject.Find("ball(Clone)").transform.position = new Vector3(5, 0, 20);
		// Leaving the perimeter puts the ball back at the spawn point and leaves the score
		// unchanged.
		Game.Do("exit perimeter ball(Clone)");
		Assert.Equal(new Vector3(0, -3, 20), Position("ball(Clone)"));
		Assert.Equal("Score: 1 | Time: 0:30", Play.Gui);

		Game.Do("wait 30");
		Assert.Equal(points + 10, PlayerPrefs.GetInt("SpendablePoints"));
		Assert.Equal("Score: 1 | Time: 0:00 | 10 Xooker Points | [Next Level] | [Reset]", Play.Gui);
		Game.Do("click Next Level");
		Assert.Equal(1, PlayerPrefs.GetInt("BallBounceLevel"));
		Assert.NotNull(GameObject.Find("piece11"));
	}

	[Fact]
	public void OnlyTheFingerThatGrabbedAPieceMovesIt() {
		// A drag starting at 10, 10 grabs nothing, so piece00 stays where level 0 puts it.
		StartAt(0, "drag 10 10 416 672");
		Assert.Equal(new Vector3(-1.5f, 1, 20), Position("piece00"));
		IT_Gesture.onDraggingStartE(new DragInfo { pos = new Vector2(176, 576), index = 0 });
		// Finger index 1 did not start the grab, so its move is ignored; finger 0 then carries the
		// piece to (0, 0, 20).
		IT_Gesture.onDraggingE(new DragInfo { pos = new Vector2(320, 480), index = 1 });
		Assert.Equal(new Vector3(-1.5f, 1, 20), Position("piece00"));
		IT_Gesture.onDraggingE(new DragInfo { pos = new Vector2(320, 480), index = 0 });
		Assert.Equal(new Vector3(0, 0, 20), Position("piece00"));
	}

	[Fact]
	public void OnlyEnteringTheGoalScoresAndOnlyLeavingThePerimeterResets() {
		// These are the reverse events: entering the perimeter and leaving the goal must neither
		// score nor replace the ball.
		StartAt(0, "enter perimeter ball", "exit goal ball");
		Assert.Equal("Score: 0 | Time: 0:30", Play.Gui);
		Assert.NotNull(GameObject.Find("ball"));
	}

	[Fact]
	public void TheLastLevelOffersOnlyReset() {
		// Level 2 is the last, so after its 30 seconds the menu has no Next Level, and Reset saves
		// level 0.
		StartAt(2, "wait 30");
		Assert.EndsWith("10 Xooker Points | You Played All Levels | [Reset]", Play.Gui);
		Game.Do("click Reset");
		Assert.Equal(0, PlayerPrefs.GetInt("BallBounceLevel"));
	}
}
