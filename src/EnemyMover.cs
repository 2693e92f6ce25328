using UnityEngine;

public class EnemyMover : MonoBehaviour
{
	public Transform enemy;//enemy
	private Animator animator;
	public Transform startTransform;//start point
	public Transform endTransform;//end point
	public float enemySpeed; //how fast the enemy moves
	private Vector3 direction; //where the enemy is moving
	private Transform destination;
	
	private	void Start ()
	{
		SetDestination (startTransform);
		// Read after the first destination is set. FixedUpdate needs both the animator and the
		// destination.
		animator = enemy.GetComponent<Animator> ();
	}
	
	private	void FixedUpdate()
	{
		enemy.rigidbody2D.MovePosition (enemy.position + direction * enemySpeed * Time.fixedDeltaTime);
		// The tolerance is one step of travel. At speed 4 with a 0.02 s step that is 0.08 units,
		// which is enough to catch the point before overshooting.
		if (Vector3.Distance (enemy.position, destination.position) < enemySpeed * Time.fixedDeltaTime)
		{ //if the distance goes below the allowing marigin of error, change directions
			SetDestination ((destination != startTransform) ? startTransform : endTransform);
		}
		// Direction is 2 while heading to the end point and 1 while heading to the start. The
		// animator needs an integer parameter named "Direction".
		if (destination == endTransform)
		{
			animator.SetInteger ("Direction", 2);
		}
		else if (destination == startTransform)
		{
			animator.SetInteger ("Direction", 1);
		}
	}
	
	private	void OnDrawGizmos ()
	{
		Gizmos.color = Color.green; //draw a green wire box
		Gizmos.DrawWireCube (startTransform.position, enemy.localScale);
		Gizmos.color = Color.red; //draw a red wire box
		Gizmos.DrawWireCube (endTransform.position, enemy.localScale);
	}
	
	private void SetDestination (Transform dest)
	{
		destination = dest;
		direction = (destination.position - enemy.position).normalized; //make sure the direction is a unit vector
	}
}
