/*
 * Runs the Breakout scene from saved level 0 and checks the block count, ball speed limits, paddle
 * steering, spare balls and the level menu. The ball exists only after Begin; the tests then feed
 * collide, exit and touch commands and read the ball's Rigidbody2D velocity.
 */
using UnityEngine;
using Xunit;

public class BreakoutTests {
	static Rigidbody2D Ball => GameObject.Find("Ball").GetComponent<Rigidbody2D>();

	[Fact]
	public void ClearingALevelAwardsPointsAndTheMenuLoadsTheChosenLevel() {
		// Pinned to 0 so the two-block level 0 layout loads, whatever level earlier tests saved.
		PlayerPrefs.SetInt("BreakoutLevel", 0);
		int points = PlayerPrefs.GetInt("SpendablePoints");
		string output = Play.Run("breakout");
		Assert.Contains("gui: Break all the blocks | Keep the ball in play | [Begin]", output);
		Assert.Null(GameObject.Find("Ball"));
		Assert.Null(GameObject.Find("Block10"));
		Assert.Equal(2, GameObject.Find("PlayArea").GetComponent<Breakout>().totalBlocks);

		Game.Do("click Begin");
		Assert.Equal(new Vector2(0, -5), Ball.velocity);
		Game.Do("collide Block00 Ball");
		Game.Do("collide Block01 Ball");
		Assert.Null(GameObject.Find("Block01"));
		Assert.Null(GameObject.Find("Ball"));
		Assert.Equal(points + 10, PlayerPrefs.GetInt("SpendablePoints"));
		// Clearing both blocks removes the ball and shows a menu of six levels.
		Assert.Equal("10 Belvetia Points! | [Level 1] | [Level 2] | [Level 3] | [Level 4] | [Level 5] | [Level 6]", Play.Gui);

		Game.Do("click Level 3");
		Game.Do("wait 0.1");
		// Menu labels count from 1 and the saved level from 0, so Level 3 stores 2. The 0.1 second
		// wait lets the old layout be replaced, here by one with four blocks.
		Assert.Equal(2, PlayerPrefs.GetInt("BreakoutLevel"));
		Assert.Null(GameObject.Find("Level0"));
		Assert.NotNull(GameObject.Find("Block23"));
		Assert.Equal(4, GameObject.Find("PlayArea").GetComponent<Breakout>().totalBlocks);
	}

	[Fact]
	public void BallSpeedIsClampedAndFlatBouncesArePushedOut() {
		PlayerPrefs.SetInt("BreakoutLevel", 0);
		Play.Run("breakout", "click Begin", "wait 0.02");
		Assert.Equal(5, Ball.velocity.magnitude, 3);
		// A speed of 15 is above the limit, and scaling it to 10 while keeping the direction gives
		// (6, 8).
		Ball.velocity = new Vector2(9, 12);
		Game.Do("wait 0.02");
		Assert.Equal(6, Ball.velocity.x, 3);
		Assert.Equal(8, Ball.velocity.y, 3);

		Ball.velocity = new Vector2(6, -0.4f);
		Game.Do("collide BallIcon00 Ball");
		// A near-flat bounce with y -0.4 is pushed out to -1.5, while an exactly flat one with y 0
		// stays at 0.
		Assert.Equal(-1.5f, Ball.velocity.y);
		Ball.velocity = new Vector2(6, 0);
		Game.Do("collide BallIcon00 Ball");
		Assert.Equal(0, Ball.velocity.y);
	}

	[Fact]
	public void PaddleKeepsItsGripAndSendsTheBallAwayFromItsCentre() {
		PlayerPrefs.SetInt("BreakoutLevel", 0);
		Play.Run("breakout", "click Begin", "touch 272 100", "touch 464 300");
		Assert.Equal(new Vector3(2, -4, 0), GameObject.Find("Paddle").transform.position);

		GameObject.Find("Ball").transform.position = new Vector3(5, 0, 0);
		// The paddle centre is at x 2 and the ball at x 5, so the offset of 3 becomes x velocity
		// 3, and y 4 keeps the speed at 5.
		Game.Do("collide Paddle Ball");
		Assert.Equal(3, Ball.velocity.x, 3);
		Assert.Equal(4, Ball.velocity.y, 3);
	}

	[Fact]
	public void LostBallsUseTheSparesThenTheGameEnds() {
		PlayerPrefs.SetInt("BreakoutLevel", 0);
		Play.Run("breakout", "click Begin");
		GameObject.Find("Ball").transform.position = new Vector3(1, -6, 0);
		Game.Do("exit PlayArea Ball");
		// Spare icons go from the highest index down, and after each loss the ball restarts at (0,
		// -2, 0).
		Assert.Null(GameObject.Find("BallIcon01"));
		Assert.NotNull(GameObject.Find("BallIcon00"));
		Assert.Equal(new Vector3(0, -2, 0), GameObject.Find("Ball").transform.position);
		Game.Do("exit PlayArea Ball");
		Assert.Null(GameObject.Find("BallIcon00"));
		Assert.DoesNotContain("Game Over", GUILayout.drawn);
		// The third loss, with no spare left, draws Game Over.
		Game.Do("exit PlayArea Ball");
		Assert.Contains("Game Over", GUILayout.drawn);
	}
}
