using UnityEngine;
using System.Collections;

/// <summary>
/// A game's saved level, and the spendable points that all games share, kept in PlayerPrefs.
/// </summary>
public class GameData : MonoBehaviour {
	public int Level;
	string game;

	public IEnumerator Load(string game){
		this.game = game;
		Level = PlayerPrefs.GetInt (game + "Level");
		yield break;
	}

	public void Save(){
		PlayerPrefs.SetInt (game + "Level", Level);
		PlayerPrefs.Save ();
	}

	public void IncreaseSpendablePoints(int points){
		PlayerPrefs.SetInt ("SpendablePoints", PlayerPrefs.GetInt ("SpendablePoints") + points);
		PlayerPrefs.Save ();
	}
}
