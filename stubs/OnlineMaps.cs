// Stand-in for the OnlineMaps plug-in, a map renderer: Redraw prints the tileset it would draw.
using UnityEngine;

public class OnlineMaps : MonoBehaviour {
	public int tilesetWidth, tilesetHeight;
	public Vector2 tilesetSize;
	public void Redraw() { print("OnlineMaps redraw: tileset " + tilesetWidth + " x " + tilesetHeight + ", size " + tilesetSize); }
}
