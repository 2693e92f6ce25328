/*
 * Tracks the boss's hit points against the player: a stomp while the player is airborne costs one
 * point, contact while grounded kills the player, and zero points loads the next scene.
 */
using UnityEngine;

public class BossFight : MonoBehaviour
{
	private int bossHealth;
	private PlayerController PC;
    private void Start ()
    {
		bossHealth = 1;

		GameObject playerControllerObject = GameObject.FindWithTag ("Player");
		if (playerControllerObject != null)
		{
			PC = playerControllerObject.GetComponent <PlayerController> ();
		}
		if (PC == null)
		{
			Debug.Log ("Cannot find 'GameManager' script");
		}
    }

    private void OnCollisionEnter2D (Collision2D other)
    {
		if (other.gameObject.tag == "Player" && !PC.grounded)
		{
			PC.grounded = true;
			bossHealth -= 1;
		}
		else if (other.gameObject.tag == "Player" && PC.grounded)
		{
			PC.isKill = true;
		}
    }

	private void Update ()
	{
		// With one starting point, a single stomp loads the scene at index loadedLevel + 1.
		if (bossHealth <= 0)
		{
			int lastLevel = Application.loadedLevel;
			Destroy (gameObject);
			Application.LoadLevel (lastLevel + 1);
		}
	}
}
