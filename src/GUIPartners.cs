/*
 * Draws a fixed screen panel with a styled header and five checkboxes each OnGUI pass, keeping
 * every checkbox's state in its own field between frames.
 */
using UnityEngine;
using DG.Tweening;

public class GUIPartners : MonoBehaviour {
	public GUIStyle styleHeader;
	private bool toggleBool = true;
	private bool toggleBool2 = true;
	private bool toggleBool3 = true;
	private bool toggleBool4 = true;
	private bool toggleBool5 = true;
	
	private void OnGUI() {
		GUILayout.BeginArea(new Rect(20, 140, 300, 300));
		GUILayout.Label ("National Restaurants",styleHeader);
		// Fields start true, so boxes show checked; assigning Toggle's return back is what makes a
		// click persist.
		toggleBool = GUILayout.Toggle (toggleBool," T.G.I. Friday's");
		toggleBool2 = GUILayout.Toggle (toggleBool2," McDonald's");
		toggleBool3 = GUILayout.Toggle (toggleBool3," Pizza Hut");
		toggleBool4 = GUILayout.Toggle (toggleBool4," IHOP");
		toggleBool5 = GUILayout.Toggle (toggleBool5," Denny's");
		GUILayout.EndArea();   		
	}	
}
