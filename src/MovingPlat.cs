using UnityEngine;

public class MovingPlat : MonoBehaviour
{
	public Transform platform;//platform
	public Transform startTransform;//start point
	public Transform endTransform;//end point
	public float platSpeed; //how fast the platform moves
	private Vector3 direction; //where the platform is moving
	private Transform destination;
	
	private	void Start ()
	{
		// The first target is the start point. The platform then alternates between the two
		// points.
		SetDestination (startTransform);
	}
	
	private	void FixedUpdate()
	{
		platform.rigidbody2D.MovePosition (platform.position + direction * platSpeed * Time.fixedDeltaTime);
		// The tolerance is one step of travel. At speed 2 with a 0.02 s step that is 0.04 units,
		// so slower platforms must get closer before turning.
		if (Vector3.Distance (platform.position, destination.position) < platSpeed * Time.fixedDeltaTime)
		{ //if the distance goes below the allowing marigin of error, change directions
			SetDestination ((destination != startTransform) ? startTransform : endTransform);
		}
	
	}
	
	private	void OnDrawGizmos ()
	{
		Gizmos.color = Color.green; //draw a green wire box
		Gizmos.DrawWireCube (startTransform.position, platform.localScale);
		Gizmos.color = Color.red; //draw a red wire box
		Gizmos.DrawWireCube (endTransform.position, platform.localScale);
	}
	
	private void SetDestination (Transform dest)
	{
		destination = dest;
		// Direction is set once per leg, so a moved endpoint only takes effect on the next turn.
		direction = (destination.position - platform.position).normalized; //make sure the direction is a unit vector
	}
}
