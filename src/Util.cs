using UnityEngine;


public class Util : MonoBehaviour {
	public bool action = false;
	public OnlineMaps map;
	public Vector2 pixels;
	public Vector2 mapSize;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(action)
		{
			// Reset first so the resize and redraw run once per switch-on, not every frame.
			action = false;
			map.tilesetWidth = (int)pixels.x;
			map.tilesetHeight = (int)pixels.y;
			map.tilesetSize = mapSize;
			map.Redraw();
					
		}
	}
}
