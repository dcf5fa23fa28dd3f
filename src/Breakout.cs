/*
 * Runs one Breakout level: once GameData has loaded saved progress, it shows the saved level's
 * object, counts its blocks, hides the ball and shows a start popup whose button activates the
 * ball. Blocks report hits through the static Instance set in Awake. Clearing all blocks destroys
 * the ball, adds 10 points and shows a level menu, and losing the ball with no icons left shows
 * the same menu. Each menu choice saves its level index and reloads the scene, so Start reads it
 * again.
 */
using UnityEngine;
using System.Collections;

public class Breakout : MonoBehaviour {

    private Vector3 ballStartingPosition;
    public GameObject ball;
	
	// total blocks
	public int totalBlocks;
	private int blocksHit;
	
	public string FUELine1;
	public string FUELine2;
	
	public GameObject[] levels;
	
	private GameData gameData;
	
	public static Breakout Instance;
	
	void Awake()
	{
		Instance = this;
	}
	
	IEnumerator Start() {
		gameData = gameObject.AddComponent<GameData>();
		// Level is read only after this load coroutine finishes, so LoadLevel sees the saved
		// progress.
		yield return StartCoroutine(gameData.Load("Breakout"));
		
		LoadLevel();
		
		// Get starting ball position
        ballStartingPosition = ball.transform.position;
		
		// Find each GameObject tagged GamePiece and count them
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("GamePiece");
        // Counted after LoadLevel because FindGameObjectsWithTag skips inactive objects, so only
        // the shown level's blocks are counted.
        totalBlocks = blocks.Length;
        blocksHit = 0;
        
        ball.SetActive(false);
		
		PopupDisplay.Instance.Message(FUELine1, FUELine2, "Begin", StartPlaying);
	}
	
	void StartPlaying()
	{
		ball.SetActive(true);
	}
	
	void LoadLevel()
	{
		foreach (GameObject lvl in levels)
		{
			lvl.SetActive(false);
		}
		
		// Level must lie in 0 to levels.Length - 1 or this index throws.
		levels[gameData.Level].SetActive(true);
		
	}
	
	// when picture loses a ball
	void OnTriggerExit2D(Collider2D other)
	{
		// destroy shield
		GameObject shield = GameObject.Find("BallIcon01");
		// BallIcon01 is removed before BallIcon00, and once neither exists, losing the ball ends
		// the game.
		if(!shield)
		{
			shield = GameObject.Find("BallIcon00");
		}
		
		// if the picture has a shield
		if(shield)
		{
			Destroy(shield);
			
			// place ball back
	        other.transform.position = ballStartingPosition;
		}
		else
		{
			GameOver();
		}
	}
	
	
	// game over
	void GameOver()
	{
		SelectLevel("Game Over");
		
	}
	
	// when a block is hit
	public void HitBlock()
	{
        blocksHit +=1;

		if(blocksHit >= totalBlocks)
		{
			blocksHit = 0;

			// destroy ball
			Destroy(GameObject.Find("Ball"));
			
			gameData.IncreaseSpendablePoints(10);
			
			SelectLevel("10 Belvetia Points!");
		}
	}
	
	void LoadNextLevel()
	{
		if(gameData.Level < levels.Length-1)
		{
			PopupDisplay.Instance.Message("You're a Winner!", "Next Level", "Reset", NextLevel, ResetGame);
		}
		else
		{
			PopupDisplay.Instance.Message("You Completed all levels!", "Reset", ResetGame);
		}
	}
	
	void PlayAgain()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void NextLevel()
	{
		gameData.Level++;
		gameData.Save();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void ResetGame()
	{
		gameData.Level = 0;
		gameData.Save();
		
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void SelectLevel(string message)
	{
		PopupGameMenu.Instance.Message(message, 6, Level00, Level01, Level02, Level03, Level04, Level05);
	}
	
	void Level00()
	{
		gameData.Level = 0;
		gameData.Save();
		
		PlayAgain();
	}
	
	void Level01()
	{
		gameData.Level = 1;
		gameData.Save();
		
		PlayAgain();
	}
	
	void Level02()
	{
		gameData.Level = 2;
		gameData.Save();
		
		PlayAgain();
	}
	
	void Level03()
	{
		gameData.Level = 3;
		gameData.Save();
		
		PlayAgain();
	}
	
	void Level04()
	{
		gameData.Level = 4;
		gameData.Save();
		
		PlayAgain();
	}
	
	void Level05()
	{
		gameData.Level = 5;
		gameData.Save();
		
		PlayAgain();
	}
}
