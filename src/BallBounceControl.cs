/*
 * A 2D ball is pushed toward each multi-tapped point. When it leaves the "perimeter" trigger or
 * enters "goal" (which also reports a goal), a fresh ball is spawned from resources at the
 * starting position and this one is destroyed.
 */
using UnityEngine;

public class BallBounceControl : MonoBehaviour {
	public float speed=100;
	Vector3 ballStartingPosition;
	void Start(){
		ballStartingPosition =transform.position;
	}
	void OnEnable () {
		IT_Gesture.onMultiTapE += OnMultiTap;
	}
	
	void OnDisable () {
		IT_Gesture.onMultiTapE -= OnMultiTap;
	}
	
	void OnMultiTap (Tap tap) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(tap.pos); 
		// The force grows with distance, so a tap farther from the ball pushes it harder.
		GetComponent<Rigidbody2D>().AddForce((wp-transform.position)*speed);


	}

	void OnTriggerExit2D(Collider2D trig){
		if (trig.name == "perimeter") {
			ResetBall ();
		}
	}

	void OnTriggerEnter2D(Collider2D trig){
		if (trig.name == "goal") {
			BallBounce.Instance.GoalReached();
			ResetBall ();
		}
	}

	void ResetBall(){
		// The new ball gets its own Start, which records this same position as its starting point.
		GameObject ball = (GameObject)GameObject.Instantiate (Resources.Load ("Games/BallBounce/ball"));
		ball.transform.position = ballStartingPosition;
		Destroy (gameObject);

	}
}
