/*
 * Runs a timed catching game. After GameData loads the saved level, LoadLevel picks that level's
 * prefab, drag range and spawn interval. BeginGame zeroes the static score, starts the clock and
 * spawns pieces at random x with random drag and spin. When time ends, spawning stops, 10 points
 * are awarded two seconds later and a popup offers replays that reload the scene, while disabling
 * clears pieces and restores gravity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnCubes : MonoBehaviour
{
	/// <summary>
	/// Static so CatchTrigger can add to it, and it outlives scene reloads, which is why BeginGame
	/// resets it.
	/// </summary>
	public static int score = 0;
	public GameObject gamePiece00;
	public GameObject gamePiece01;
	public GameObject gamePiece02;
	
	private GameObject gamePiece;
	
    public int secondsToPlay = 20;

	private Scoreboard scoreboard;
	
	private GameData gameData;
	/// <summary>
	/// Level count used by ChooseLevel, so Level 2 is the last and gets no Next Level button.
	/// </summary>
	private int levels = 3;

	private float objectDeploySpeed = 0.5f;
	private float dragMin = 3f;
	private float dragMax = 12f;
	
    void Awake()
    {
        scoreboard = Scoreboard.Instance();
		scoreboard.TurnOnClock();
    }
	
	void LoadLevel()	
	{
		// Any Level other than 0, 1 or 2 leaves gamePiece unset and keeps the previous drag and
		// interval values.
		switch (gameData.Level)
		{
			case 0:
				gamePiece = gamePiece00;
				dragMin = 6f;
				dragMax = 12f;
				objectDeploySpeed = 1f;
			break;
			case 1:
				gamePiece = gamePiece01;
				dragMin = 6f;
				dragMax = 12f;
				objectDeploySpeed = 0.7f;
			break;
			case 2:
				gamePiece = gamePiece02;
				dragMin = 3f;
				dragMax = 12f;
				objectDeploySpeed = 0.5f;
			break;
		}
	}

	IEnumerator Start ()
    {
        gameData = gameObject.AddComponent<GameData>();
        yield return StartCoroutine(gameData.Load("CatchTheCubes"));
        
        LoadLevel();
        
        // Ten times normal gravity, and OnDisable puts back -9.81.
        Physics.gravity = new Vector3(0, -98.10f, 0);   // Change the power of gravity
        PopupDisplay.Instance.Message("Move the Cup", "Catch the Objects", "Begin", BeginGame);
    }

    void BeginGame()
    {
        score = 0;
        scoreboard.StartClock(secondsToPlay, 0, TurnOver);
        // Must follow LoadLevel, since the interval is read once here; at level 1 a piece spawns
        // every 0.7 s.
        InvokeRepeating("SpawnGamePiece", 0, objectDeploySpeed);
    	
    }
	
    void OnDisable()
    {
        CancelInvoke("SpawnGamePiece");
        DestroyAllGamePieces();
		Physics.gravity = new Vector3(0, -9.81f, 0);   // Change the power of gravity

    }

    // Spawn cubes and balls
    void SpawnGamePiece()
    {
        // Spawn at 0, 0.14, 0 because it is above the catcher
        GameObject go =  Instantiate(gamePiece, new Vector3(0, 0.14f, 0), Quaternion.identity) as GameObject;
        go.name = "logoCubeDrop";
        go.GetComponent<Rigidbody>().drag = Random.Range(dragMin, dragMax);	// add drag to the object falling
        // x is random but 30 pixels inside each screen edge, screen y is 1100 pixels, and the
        // point sits 20 units in front of the camera.
        var worldPos = Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(30f, Screen.width - 30f), 1100, 20));	// convert position to Unity world position
        go.transform.position = worldPos;
        
        go.GetComponent<Rigidbody>().AddTorque(0,0,Random.Range(-30, 30));	// rotate the falling object
    }

    // When an object touches the trigger
    void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);	// delete the object
    }

    // Destroy all game pieces
    void DestroyAllGamePieces()
    {
        GameObject[] os = GameObject.FindGameObjectsWithTag("GamePiece");
        foreach (GameObject o in os)
        {
            Destroy(o);
        }
    }
	
	void TurnOver()
	{
		// With no argument this stops every Invoke on this script, including spawning.
		CancelInvoke();
		Invoke("ChooseLevel", 2);
	}

    // award points and offer the next choices
    public void ChooseLevel()
    {
        string message = "10 Belvetia Points";
        gameData.IncreaseSpendablePoints(10);
        
        if (gameData.Level == 0)
        {
	        PopupDisplay.Instance.Message(message, "Play Again", "Next Level", PlayAgain, NextLevel);
		}
		else if (gameData.Level < levels-1)
		{
			PopupDisplay.Instance.Message(message, "Play Again", "Next Level", "First Level", PlayAgain, NextLevel, ResetGame);
		}
		else
		{
			PopupDisplay.Instance.Message(message, "Play Again", "First Level", PlayAgain, ResetGame);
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
}
