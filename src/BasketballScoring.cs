/*
 * Loads saved Basketball progress, sets the backboard's motion for the level, and shows an intro
 * popup whose Begin button starts the clock for secondsToPlay seconds. Each trigger entry on this
 * object adds a point. When the clock ends, game pieces are removed, 10 points are awarded, and a
 * popup offers the next level or a reset; both save the level and reload the scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class BasketballScoring : MonoBehaviour
{
	public int secondsToPlay = 20;
	public string FUELine1;
	public string FUELine2;
	int time;


	Text txtTime;
	Text txtScore;
	int score=0;

	GameObject backBoard;

	GameData gameData;
	Scoreboard scoreboard;


	void Awake(){
		scoreboard = Scoreboard.Instance ();
		scoreboard.TurnOnScore ();
		scoreboard.TurnOnClock ();
		// The backboard is whatever object is named "Equipment".
		backBoard = GameObject.Find ("Equipment");
		
	
	}
	
	IEnumerator Start(){
		gameData = gameObject.AddComponent<GameData> ();
		// ConfigureLevel reads gameData.Level, so it runs only after loading completes.
		yield return StartCoroutine (gameData.Load ("Basketball"));

		ConfigureLevel ();
		PopupDisplay.Instance.Message (FUELine1, FUELine2, "Begin", StartPlaying);

	}

	void ConfigureLevel() {
		switch(gameData.Level){
		case 0: break;
		case 1:
			// Level 1 swings the backboard to z = 2 over 10 seconds, back and forth forever with
			// sine easing; level 2 does the same over 6 seconds, and other levels leave it still.
			TweenParams tParams = new TweenParams().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
			backBoard.transform.DOMoveZ(2, 10, false).SetAs(tParams);
			break;
		case 2:
			TweenParams tParams2 = new TweenParams().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
			backBoard.transform.DOMoveZ(2, 6, false).SetAs(tParams2);
			break;
		}


	}

	void StartPlaying(){
		scoreboard.StartClock (secondsToPlay, 0, turnOver);
	}

	void FUECompleted(){

	}

	void OnDisable(){

	}

	/// <summary>
	/// Any collider entering this object's trigger counts as a basket.
	/// </summary>
	void OnTriggerEnter(){
		score++;
		scoreboard.Score (score);
	}

	void turnOver(){
		DestroyAllGamePieces();
		string message = "10 Xooker Points";
		gameData.IncreaseSpendablePoints (10);

		// Levels 0 and 1 are offered Next Level, and level 2 or higher only gets a reset.
		if (gameData.Level < 2) {
			PopupDisplay.Instance.Message( message,  "Next Level", "Reset Levels", NextLevel, ResetGame);
		} else {
			PopupDisplay.Instance.Message( message,  "You Played All Levels", "Reset Levels", ResetGame);
		}
		
	}

	void DestroyAllGamePieces(){
		GameObject[] gos;
		// Only objects tagged "GamePiece" are removed, before the result popup appears.
		gos = GameObject.FindGameObjectsWithTag ("GamePiece");
		foreach (GameObject go in gos)
			Destroy (go);

	}

	void PlayAgain(){
		DestroyAllGamePieces ();
		Application.LoadLevel(Application.loadedLevel);


	}


	void NextLevel(){
		gameData.Level++;
		gameData.Save ();
		Application.LoadLevel(Application.loadedLevel);	
	}

	void ResetGame(){
		gameData.Level=0;
		gameData.Save ();
		Application.LoadLevel(Application.loadedLevel);	
	}
	
}
