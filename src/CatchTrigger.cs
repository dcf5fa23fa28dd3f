/*
 * Each object entering this trigger adds one to the shared SpawnCubes score, updates the
 * scoreboard, and is destroyed 0.1 s later.
 */
using UnityEngine;

public class CatchTrigger : MonoBehaviour
{
	// when object is caught
	private Scoreboard scoreboard;
	
	void Awake()
	{
		scoreboard = Scoreboard.Instance();
		scoreboard.TurnOnScore();
	}
	
	void OnTriggerEnter(Collider other)
	{
		SpawnCubes.score ++;
		scoreboard.Score(SpawnCubes.score);
		
		Destroy(other.gameObject, 0.1f);
	}
}
