// Stand-in for the touch-gesture plug-in's events (IT_Gesture): no gesture recognition; the player
// raises these events from its commands.
using System;
using UnityEngine;

public class SwipeInfo { public float speed; public Vector2 direction; }
public class DragInfo { public Vector2 pos; public int index; }
public class Tap { public Vector2 pos; }

public static class IT_Gesture {
	public static Action<SwipeInfo> onSwipeE;
	public static Action<DragInfo> onDraggingStartE, onDraggingE, onDraggingEndE;
	public static Action<Tap> onMultiTapE;
	public static Action<Vector2> onMouse1DownE, onTouchDownPosE, onMouse1E, onTouchPosE, onMouse1UpE, onTouchUpPosE;
}
