/*
 * Runs a level-based game. Saved progress is loaded through GameData, only the level object chosen
 * by gameData.Level is shown, and a 30-second clock is started. Goals reported by balls through
 * the static Instance add to the score. When the clock stops, 10 points are awarded and a popup
 * offers the next level or a reset; both save the level and reload the scene. Drags that begin on
 * a "GamePiece" collider move that object to follow the finger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BallBounce : MonoBehaviour {
	bool flgDragBall;
	public static BallBounce Instance;
	public GameObject[] levels;
	/// <summary>
	/// Index of the finger currently dragging a piece; -1 means none.
	/// </summary>
	int currentDragIndex1=-1;
	int score;
	GameData gameData;
	Scoreboard scoreboard;
	Transform dragObj;

	void Awake (){
		scoreboard = Scoreboard.Instance ();
		scoreboard.TurnOnScore ();
		scoreboard.TurnOnClock ();
		// Set in Awake so that ball scripts can call GoalReached before Start has finished
		// loading.
		Instance = this;
	}

	IEnumerator Start(){
		gameData = gameObject.AddComponent<GameData> ();
		// LoadLevel reads gameData.Level, so it must wait until loading is done.
		yield return StartCoroutine (gameData.Load ("BallBounce"));
		print ("BallBounce, back from loading db");

		LoadLevel ();
		scoreboard.StartClock (30, 0, ClockStopped);
	}

	void LoadLevel(){
		foreach(GameObject lvl in levels)
			lvl.SetActive (false);

		// gameData.Level must be a valid index into levels.
		levels [gameData.Level].SetActive (true);
	}

	void ClockStopped(){
		string message = "10 Xooker Points";
		gameData.IncreaseSpendablePoints (10);

		// With three levels, levels 0 and 1 are offered Next Level and level 2 only gets Reset.
		if (gameData.Level < levels.Length - 1) {
			PopupDisplay.Instance.Message( message,  "Next Level", "Reset", NextLevel,  ResetGame);
		} else {
			PopupDisplay.Instance.Message( message,  "You Played All Levels", "Reset", ResetGame);
		}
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

	void OnEnable() {
		IT_Gesture.onDraggingStartE += OnDraggingStart;
		IT_Gesture.onDraggingE += OnDragging;
		IT_Gesture.onDraggingEndE += OnDraggingEnd;
	}
	
	void OnDisable() {
		IT_Gesture.onMouse1UpE -= OnTouchUp;
		IT_Gesture.onTouchUpPosE -= OnTouchUp;
		IT_Gesture.onDraggingStartE -= OnDraggingStart;
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onDraggingEndE -= OnDraggingEnd;
	}

	public void GoalReached(){
		score++;
		scoreboard.Score (score);
	}
	#region select ball
	void OnDraggingStart(DragInfo dragInfo){
		string objtag;
		Vector3 wp = Camera.main.ScreenToWorldPoint(dragInfo.pos);
		// A zero direction makes the ray test just the touched point.
		RaycastHit2D hit = Physics2D.Raycast(wp, Vector2.zero); 
		
		if (hit.collider != null){
			objtag = hit.collider.tag;

			if(objtag == "GamePiece"){

				dragObj = hit.transform;
				ObjToCursor(dragInfo);
				// Stored so that only this finger's later drag events move the piece.
				currentDragIndex1=dragInfo.index;

			}
			
		} 
	}

	void OnDragging(DragInfo dragInfo){
		if (dragInfo.index == currentDragIndex1) {
			ObjToCursor (dragInfo);
		}

	}

	void ObjToCursor(DragInfo dragInfo){
		// A z of 30 places the point 30 units in front of the camera.
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(dragInfo.pos.x, dragInfo.pos.y, 30)); 
		dragObj.position=pos;
	
	}

	void OnDraggingEnd(DragInfo dragInfo){

		if (dragInfo.index == currentDragIndex1) {
			currentDragIndex1 = -1;
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(dragInfo.pos.x, dragInfo.pos.y, 30)); 
			dragObj.position=pos;
		}

	}
	#endregion
	void PrepareForLaunch(){

	}

	void OnTouchUp(Vector2 pos){
		LaunchBall ();
	}

	void LaunchBall(){
		flgDragBall = false;

	}
	
	void FixedUpdate () {
		if (flgDragBall) {
			Debug.Log ("dragging");
		}
	}
}
