/*
 * Plays the CatchTheCubes scene. After Begin, cubes tagged GamePiece spawn at a rate set by the
 * level, and a cube entering the cup trigger scores and disappears. The 20 second clock ends with
 * points and choices that depend on the level. The scene makes gravity ten times stronger while it
 * runs, and the first test checks that loading another scene restores it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CatchTheCubesTests {
	static GameObject[] Pieces => GameObject.FindGameObjectsWithTag("GamePiece");

	static void StartAt(int level, params string[] commands) => Play.At("CatchTheCubes", level, "catchthecubes", commands);

	[Fact]
	public void CatchingScoresAndTheTurnEndsWithPointsAndTheNextLevel() {
		int points = PlayerPrefs.GetInt("SpendablePoints");
		StartAt(0);
		Assert.Equal("Score: 0 | Time: 0:00 | Move the Cup | Catch the Objects | [Begin]", Play.Gui);
		Assert.Equal(-98.1f, Physics.gravity.y);
		Game.Do("click Begin");
		Game.Do("wait 0.02");
		Assert.Equal("Score: 0 | Time: 0:20", Play.Gui);
		Assert.Single(Pieces);
		// The catch scores at once, and the cube is removed within the next 0.1 seconds.
		Game.Do("enter CupTrigger logoCubeDrop");
		Assert.Equal("Score: 1 | Time: 0:20", Play.Gui);
		Game.Do("wait 0.1");
		Assert.Empty(Pieces);

		Game.Do("wait 19.9");
		// About 20.02 seconds have passed since Begin, so spawning has stopped and the count must
		// hold over the next 1.9 seconds.
		int left = Pieces.Length;
		Game.Do("wait 1.9");
		Assert.Equal(left, Pieces.Length);
		Assert.Equal(points, PlayerPrefs.GetInt("SpendablePoints"));
		// The points arrive about 2 seconds after the clock ends, 22.02 seconds after Begin.
		Game.Do("wait 0.1");
		Assert.Equal(points + 10, PlayerPrefs.GetInt("SpendablePoints"));
		Assert.Equal("Score: 1 | Time: 0:00 | 10 Belvetia Points | [Play Again] | [Next Level]", Play.Gui);

		Game.Do("click Next Level");
		Assert.Equal(1, PlayerPrefs.GetInt("CatchTheCubesLevel"));
		Assert.Empty(Pieces);
		// Loading another scene sets gravity back to -9.81.
		Play.Run("partners");
		Assert.Equal(-9.81f, Physics.gravity.y);
	}

	[Fact]
	public void EachLevelSpawnsAtItsOwnRateInsideTheScreen() {
		float[] dragMin = { 6, 6, 3 };
		for (int level = 0; level < 3; level++) {
			StartAt(level, "click Begin", "wait 1.6");
			// After 1.6 seconds level 0 has 2 cubes, level 1 has 3 and level 2 has 4.
			Assert.Equal(2 + level, Pieces.Length);
			foreach (GameObject piece in Pieces) {
				Assert.InRange(piece.GetComponent<Rigidbody>().drag, dragMin[level], 12);
				// Spawn x stays within ±290/96 units, which is about ±3.02.
				Assert.InRange(piece.transform.position.x, -290 / 96f, 290 / 96f);
			}
		}
	}

	[Fact]
	public void EachLevelEndsWithItsOwnChoices() {
		// Level 0 offers no First Level, and level 2 offers no Next Level.
		string[] choices = { "[Play Again] | [Next Level]", "[Play Again] | [Next Level] | [First Level]", "[Play Again] | [First Level]" };
		for (int level = 0; level < 3; level++) {
			StartAt(level, "click Begin", "wait 22");
			Assert.EndsWith("10 Belvetia Points | " + choices[level], Play.Gui);
		}
		Game.Do("click First Level");
		Assert.Equal(0, PlayerPrefs.GetInt("CatchTheCubesLevel"));
	}

	[Fact]
	public void TheCupIsClampedAndOnlyADragStartingOnItMovesIt() {
		StartAt(0, "drag 100 100 100 300");
		Assert.Equal(new Vector3(0, -3, 10), GameObject.Find("Cup").transform.position);
		// A drag starting on the cup moves it, and a target past the edge clamps to (300/96,
		// -280/96).
		Game.Do("drag 320 192 700 50");
		Assert.Equal(new Vector3(300 / 96f, -280 / 96f, 10), GameObject.Find("Cup").transform.position);
		// This drag starts off the cup, so the cup stays at the clamp.
		Game.Do("drag 100 100 100 300");
		Assert.Equal(new Vector3(300 / 96f, -280 / 96f, 10), GameObject.Find("Cup").transform.position);
	}
}
