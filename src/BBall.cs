/*
 * A kinematic ball waits for a swipe, then becomes physical and is pushed by a force built from
 * the swipe's direction and clamped speed. Half a second later a new kinematic ball is spawned
 * from the prefab loaded in Start, and after three seconds this ball is destroyed.
 */
using UnityEngine;


public class BBall : MonoBehaviour {

	GameObject flickBall;
	
	GameObject bballA;

	float scale=0.15f;
	// Use this for initialization
	void Start () {
		flickBall= Resources.Load("Games/Basketball/BallPrefab") as GameObject;

	}

	void OnEnable() {
		IT_Gesture.onSwipeE += OnSwipe;
	}
	
	void OnDisable() {
		IT_Gesture.onSwipeE -= OnSwipe;
	}
	
	void OnSwipe( SwipeInfo sw){
		sw.speed=Mathf.Clamp (sw.speed, 600, 900);
		GetComponent<Rigidbody>().isKinematic=false;
		// With speed clamped to 600–900, an upward swipe (0,1) at 1000 gives (0, 0.15, 0.06) × 900
		// × 0.0035 = (0, 0.4725, 0.189).
		gameObject.GetComponent<Rigidbody> ().AddRelativeForce (new Vector3 (sw.direction.x*scale, sw.direction.y*scale, sw.direction.y*(scale*.4f))* sw.speed * .0035f);

		Invoke ("NewBball", .5f);
		Invoke ("DestoryObj", 3f);
		// Disabling runs OnDisable, so this ball answers only one swipe, while the pending Invoke
		// calls still run.
		enabled = false;
	}

	void NewBball(){
		bballA = Instantiate (flickBall) as GameObject;
		bballA.GetComponent<Rigidbody> ().isKinematic = true;
		bballA.name = "bballA";
	}

	void DestoryObj(){
		Destroy (this.gameObject);
	}
}
