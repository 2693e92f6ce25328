using UnityEngine;

/// <summary>
/// Shuttles between two points. Each coin collected makes it slower.
/// </summary>
public class Boss : MonoBehaviour
{
	public Transform boss;
	public Transform startTransform;
	public Transform endTransform;
	public float bossSpeed; //how fast the boss moves
	private Vector3 direction; //where the boss is moving
	private Transform destination;

	private int coins;

	private	void Start ()
	{
		bossSpeed = 8;
		coins = 0;
		SetDestination (startTransform);
	}

	public void AddCoins (int newCoinValue)
	{
		coins += newCoinValue;
		UpdateCoin ();
	}

	void UpdateCoin ()
	{
		// Speed changes only when the total is exactly 1, 2 or 3. Any other total keeps the
		// current speed.
		if(coins == 1)
		{
			bossSpeed = 5f;
		}
		if(coins == 2)
		{
			bossSpeed = 3f;
		}
		if(coins == 3)
		{
			bossSpeed = 1.5f;
		}
	}

	private	void FixedUpdate ()
	{
		boss.rigidbody2D.MovePosition (boss.position + direction * bossSpeed * Time.fixedDeltaTime);

		// The tolerance is one step of travel. At speed 8 with a 0.02 s step that is 0.16 units.
		if (Vector3.Distance (boss.position, destination.position) < bossSpeed * Time.fixedDeltaTime) { //if the distance goes below the allowing marigin of error, change directions
			SetDestination ((destination != startTransform) ? startTransform : endTransform);
		}
	
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.green; //draw a green wire box
		Gizmos.DrawWireCube (startTransform.position, boss.localScale);
		Gizmos.color = Color.red; //draw a red wire box
		Gizmos.DrawWireCube (endTransform.position, boss.localScale);
	}

	private void SetDestination (Transform dest)
	{
		destination = dest;
		// Direction is fixed once per leg and is not re-aimed each step.
		direction = (destination.position - boss.position).normalized; //make sure the direction is a unit vector
	}
}
