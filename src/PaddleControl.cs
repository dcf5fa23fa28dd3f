using UnityEngine;

public class PaddleControl : MonoBehaviour {

    private Vector2 paddlePosition;		// position of paddle
	/// <summary>
	/// Grip offset: with the paddle at x 1.0 and the finger at 0.6, the offset is 0.4. Moving the
	/// finger to 0.8 puts the paddle at 1.2, so it never jumps under the finger.
	/// </summary>
	private float paddleX_offset;	// offset between mouse down position and paddle
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable() {
		// Reposition the paddle to the x position of the first finger to make contact or mouse1 down with the screen.
		IT_Gesture.onMouse1DownE += OnTouchDown;
		IT_Gesture.onTouchDownPosE += OnTouchDown;
		
		// MON Reposition the Paddle the x position of the first finger to move or mouse1 moving.
		IT_Gesture.onMouse1E += OnTouch;
		IT_Gesture.onTouchPosE += OnTouch;
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		// Mirrors OnEnable so a disabled paddle receives no gesture events.
		IT_Gesture.onMouse1DownE -= OnTouchDown;
		IT_Gesture.onTouchDownPosE -= OnTouchDown;
		
		IT_Gesture.onMouse1E -= OnTouch;
		IT_Gesture.onTouchPosE -= OnTouch;
	}
	
	/// <summary>
	/// Raises the Touch Down event.
	/// </summary>
	void OnTouchDown(Vector2 pos) {
		
		pos = Camera.main.ScreenToWorldPoint(pos);
		paddleX_offset = transform.position.x - pos.x;
	}
	
	/// <summary>
	/// Raises the touch event.
	/// </summary>
	void OnTouch(Vector2 pos)
	{
		pos = Camera.main.ScreenToWorldPoint(pos);
		transform.position = new Vector2(pos.x + paddleX_offset, transform.position.y);
	}
	
	// collision with ball
	void OnCollisionEnter2D(Collision2D ballInfo)
	{
		// Bounce direction depends only on where the ball sits relative to the paddle centre. The
		// outgoing speed is always 5, whatever the incoming speed.
		Vector2 dir = (Vector2) (ballInfo.transform.position - transform.position) / 4;		// get the normalized direction from paddle to ball
		Vector2 vel = dir.normalized;														// apply speed in direction
		
		ballInfo.rigidbody.velocity = vel * 5;
	}
}
