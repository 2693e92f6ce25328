/*
 * Drives the player's 2D rigidbody from input: Update samples ground contact and jump presses, and
 * FixedUpdate applies forces, speed caps and ladder climbing, while Ladder and BossFight set
 * canClimb, grounded and isKill.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	private GameManager levelManager;
	protected bool facingRight = true;
	protected bool jump = false;
	public bool canClimb = false;
	public bool isClimbing = false;
	public bool jumpedOffLadder = false;
	public Transform groundedCheck;
	public bool grounded = false;
	public float climbRate = 2.5f;
	public bool isKill;
	protected Timer ladderJumpTimer;

	public float maxSpeed = 5f;
	public float maxForce = 100f;
	public float jumpForce = 200f;

	
	void Start()
	{
		isKill = false;

		GameObject gameManagerObject = GameObject.FindWithTag ("LevelManager");
		if (gameManagerObject != null)
		{
			levelManager = gameManagerObject.GetComponent <GameManager> ();
		}
		if (levelManager == null)
		{
			Debug.Log ("Cannot find 'GameManager' script");
		}
	}
	
	void Awake()
	{
		ladderJumpTimer = GetComponent<Timer> ();
	}
	
	void OnCollisionEnter2D(Collision2D other) //on collision with enemies
	{
		// Airborne enemy contact removes the enemy, and grounded contact removes the player and
		// restarts the level.
		if (!grounded && other.gameObject.tag == "Enemy")
		{
			Destroy (other.gameObject);
		}
		else if (grounded && other.gameObject.tag == "Enemy")
		{
			Destroy (gameObject);
			levelManager.GameOver ();
		}
	}

	void Update ()
	{
	
		// Casts a line from the body to groundedCheck that hits only the Level layer.
		grounded = Physics2D.Linecast(transform.position, groundedCheck.position, 1<<LayerMask.NameToLayer("Level"));
	
		// Landing, or the timer reaching maxTime, lets ladders grab the player again.
		if ((grounded && jumpedOffLadder) || (ladderJumpTimer.isRunning () && ladderJumpTimer.hasReachedMaxTime ()))
		{
			jumpedOffLadder = false;
			ladderJumpTimer.resetTimer ();
			ladderJumpTimer.stopTimer ();
		}

		if(Input.GetButtonDown("Jump"))
		{
			if (grounded || canClimb)
			{
				// GetButtonDown holds for one frame only, so the press is stored for FixedUpdate.
				jump = true;
				if (canClimb == true)
				{
					jumpedOffLadder = true;
					canClimb = false;
				}
				Debug.Log ("Should jump");
			}
		}
		if (isKill)
		{
			Destroy (gameObject);
		}
	}
	
	void FixedUpdate()
	{
		float h = Input.GetAxis ("Horizontal");

	
		//Horizontal
		if (h * rigidbody2D.velocity.x < maxSpeed)
		{
			rigidbody2D.AddForce (h * Vector2.right * maxForce);
			Debug.Log ("Add horizontal force");
		}
		if (Mathf.Abs (rigidbody2D.velocity.x) > maxSpeed)
		{
			rigidbody2D.velocity = new Vector2 (Mathf.Sign (rigidbody2D.velocity.x) * maxSpeed, rigidbody2D.velocity.y);
			Debug.Log ("Fix max horizontal speed");
		}
	
		if(jump)
		{
			rigidbody2D.AddForce(new Vector2(0f, jumpForce));
			Debug.Log ("Jumping!");
			jump = false;
		}
	
		if (canClimb)
		{
			if (!grounded)
			{
				rigidbody2D.gravityScale = 0f;
			}
			if (!jumpedOffLadder)
			{
				float v = Input.GetAxis ("Vertical");
				if (v != 0.0f)
				{
					isClimbing = true;
				}
				else
				{
					isClimbing = false;
				}
				if (isClimbing)
				{

					// Any stick tilt climbs at full climbRate, so v = 0.3 gives 2.5 upward.
					rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, Mathf.Sign (v) * climbRate);
				}
				else
				{
					rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, 0);
				}
				// Halves horizontal speed every physics step while holding the ladder.
				rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x * 0.5f, rigidbody2D.velocity.y);
			}
		}
		else
		{
			isClimbing = false;
			// Leaving the ladder restores normal gravity.
			rigidbody2D.gravityScale = 1f;
		}
	}
}
