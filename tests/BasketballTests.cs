/*
 * Plays the Basketball scene, where a waiting ball stays kinematic until a swipe launches it. A
 * new ball is readied half a second later, hoop entries score, and the 20 second turn ends with a
 * points award and the level menu. Shoot finds the one kinematic ball before it swipes, so it
 * measures the ball that this swipe launched.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BasketballTests {
	static Rigidbody[] Balls => GameObject.FindGameObjectsWithTag("GamePiece").Select(b => b.GetComponent<Rigidbody>()).ToArray();

	static void StartAt(int level, params string[] commands) => Play.At("Basketball", level, "basketball", commands);

	/// <summary>Swipes and returns the velocity of the ball that was waiting, half a second on.</summary>
	static Vector3 Shoot(float speed) {
		// Single throws if no ball is waiting, or if more than one is.
		Rigidbody ball = Balls.Single(b => b.isKinematic);
		Game.Do("swipe 0 1 " + speed);
		Game.Do("wait 0.5");
		return ball.velocity;
	}

	[Fact]
	public void EachBallTakesOneSwipeAndTheTurnEndsWithPoints() {
		int points = PlayerPrefs.GetInt("SpendablePoints");
		StartAt(0);
		Assert.Equal("Score: 0 | Time: 0:00 | Swipe the ball into the hoop | Score before the clock runs out | [Begin]", Play.Gui);
		Game.Do("click Begin");
		Assert.Equal("Score: 0 | Time: 0:20", Play.Gui);

		Rigidbody shot = Balls.Single();
		Game.Do("swipe 0 1 900");
		Assert.False(shot.isKinematic);
		Vector3 velocity = shot.velocity;
		Assert.True(velocity.y > 0);
		Game.Do("wait 0.5");
		Rigidbody next = GameObject.Find("bballA").GetComponent<Rigidbody>();
		Assert.True(next.isKinematic);
		// The second swipe launches only the new waiting ball, and the first ball keeps its
		// velocity.
		Game.Do("swipe 1 0 900");
		Assert.Equal(velocity, shot.velocity);
		Assert.False(next.isKinematic);
		Game.Do("wait 2.5");
		// Three seconds after launch the first ball is gone, and a destroyed Unity object tests as
		// false.
		Assert.False(shot.gameObject);

		Game.Do("enter Hoop bballA");
		// Each entry counts, so the same ball entering twice scores 2; by now 3 of the 20 seconds
		// have passed.
		Game.Do("enter Hoop bballA");
		Assert.Equal("Score: 2 | Time: 0:17", Play.Gui);
		Game.Do("wait 17");
		Assert.Empty(Balls);
		Assert.Equal(points + 10, PlayerPrefs.GetInt("SpendablePoints"));
		Assert.Equal("Score: 2 | Time: 0:00 | 10 Xooker Points | [Next Level] | [Reset Levels]", Play.Gui);
		Game.Do("click Next Level");
		Assert.Equal(1, PlayerPrefs.GetInt("BasketballLevel"));
	}

	[Fact]
	public void SwipeSpeedIsClampedTo600Through900() {
		StartAt(0);
		// 1200 is cut to 900 and 300 is raised to 600, so each pair gives the same launch
		// velocity.
		Assert.Equal(Shoot(900), Shoot(1200));
		Assert.Equal(Shoot(600), Shoot(300));
		Assert.NotEqual(Shoot(600), Shoot(900));
	}

	[Fact]
	public void HigherLevelsMoveTheBackboardFasterAndTheLastOffersOnlyReset() {
		// These are the seconds of one backboard leg per level; at level 0 the board stays still
		// at z 10.
		float[] secondsALeg = { 0, 10, 6 };
		// InOutSine a quarter of the way through a leg from z 10 to 2.
		float quarter = 10 - 8 * (float)(1 - System.Math.Cos(System.Math.PI / 4)) / 2;
		for (int level = 0; level < 3; level++) {
			StartAt(level, "wait " + secondsALeg[level] / 4);
			Transform board = GameObject.Find("Equipment").transform;
			Assert.InRange(board.position.z, level == 0 ? 10 : quarter - 0.05f, level == 0 ? 10 : quarter + 0.05f);
			Game.Do("wait " + secondsALeg[level] * 3 / 4);
			// After a full leg the board reaches z 2, and after a second leg it is back at 10.
			Assert.InRange(board.position.z, level == 0 ? 10 : 1.99f, 10);
			Game.Do("wait " + secondsALeg[level]);
			Assert.InRange(board.position.z, level == 0 ? 10 : 9.99f, 10);
		}
		// The loop leaves level 2 loaded, and its 20 second clock only runs after Begin.
		Game.Do("click Begin");
		Game.Do("wait 20");
		Assert.EndsWith("10 Xooker Points | You Played All Levels | [Reset Levels]", Play.Gui);
		Game.Do("click Reset Levels");
		Assert.Equal(0, PlayerPrefs.GetInt("BasketballLevel"));
	}
}
