using UnityEngine;

public class FollowCam : MonoBehaviour
{
	public Transform target;
	protected Vector3 pastCameraPosition; //past frame's position
	protected Vector3 pastTargetPosition; //past frame's position
	
	private void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step. k*t must not be zero, or the
		// divisions fail.
		Vector3 smoothOut = SuperSmoothLerp (pastCameraPosition, pastTargetPosition, 
		                                     target.position, Time.deltaTime, 20f);
		pastCameraPosition = this.transform.position;
		pastTargetPosition = target.position; //sets the past positions to the latest position of the target
		
		// z is pinned at -10 so the camera stays in front of the 2D scene.
		this.transform.position = new Vector3(smoothOut.x, smoothOut.y, -10f);
	}
	
	/// <summary>
	/// Uses an exponential formula to produce a very smooth result based on an objectives current position and past ones.
	/// </summary>
	/// <returns>The position the objective should go to.</returns>
	/// <param name="x0">Previous position of the camera.</param>
	/// <param name="y0">Previous target position.</param>
	/// <param name="yt">Current target position.</param>
	/// <param name="t">Change in time.</param>
	/// <param name="k">The speed of the final interpolation.</param>
	private Vector3 SuperSmoothLerp (Vector3 x0, Vector3 y0, Vector3 yt, float t, float k)
	{
		Vector3 f = x0 - y0 + (yt - y0) / (k * t);
		
		// This is an exponential follow toward a target moving from y0 to yt. With k 20 and t
		// 0.02, exp(-0.4) ≈ 0.67 of the old offset remains.
		return yt - (yt - y0) / (k * t) + f * Mathf.Exp (-k * t);
	}
}
