using UnityEngine;

/// <summary>
/// Clamps the ball's speed into minVelocity..maxVelocity every frame by rescaling, keeping
/// direction: a speed of 15 is divided by 15/10 = 1.5 to give 10.
/// </summary>
public class Ball : MonoBehaviour {
	public Vector2 ballSpeed = new Vector2(0, -2);			// This is the speed the ball will have when instantiated
	public float maxVelocity = 10;		// This is the speed the ball will have at max velocity
	public float minVelocity = 5;		// This is the speed the ball will have at minimum velocity
	
	private float ballY_min = -1.5f;
	private float ballY_max = 1.5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Runs on every SetActive(true), so each serve restarts from ballSpeed.
	/// </summary>
	void OnEnable()
	{
		// Padd the ball towards the bottom of the screen with ballSpeed speed
		GetComponent<Rigidbody2D>().velocity = ballSpeed;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		// Get the magnitude of the current velocity
		float velocity = GetComponent<Rigidbody2D>().velocity.magnitude;

		// If we have a velocity greater than our max velocity
		if(velocity > maxVelocity)
		{
			// Calculate normalized velocity
			float normalForce = velocity / maxVelocity;
			
			// Apply normalized force
			GetComponent<Rigidbody2D>().velocity /= normalForce;
		}
		else if(velocity < minVelocity)
		{
			// Calculate normalized velocity
			float normalForce = velocity / minVelocity;
			
			// Apply normalized force
			GetComponent<Rigidbody2D>().velocity /= normalForce;
		}
	}
	
	// collision with object
	void OnCollisionExit2D(Collision2D collisionInfo)
	{
		// if colliding object's velocity is below limit, set to min limit
		float velocityY = GetComponent<Rigidbody2D>().velocity.y;
		// After each bounce, a vertical speed between -1.5 and 1.5 is pushed out to the limit with
		// the same sign, so -0.4 becomes -1.5; exactly 0 is left alone.
		if(velocityY < 0 && velocityY > ballY_min)
		{
			velocityY = ballY_min;
		}
		else if(velocityY > 0 && velocityY < ballY_max)
		{
			velocityY = ballY_max;
		}
			
		GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, velocityY);
	}
}
