/*
 * Grants climbing while the player overlaps this trigger, unless they just jumped off, and on exit
 * starts the player's Timer, which PlayerController uses to clear that jumped-off flag at maxTime.
 */
using UnityEngine;

public class Ladder : MonoBehaviour
{
	private void OnTriggerStay2D (Collider2D other)
	{
		if (other.tag == "Player")
		{
			Timer jumpTimer = other.GetComponent<Timer> ();
			jumpTimer.resetTimer ();
			jumpTimer.stopTimer ();

			PlayerController PC = other.GetComponent<PlayerController> ();
			if (!PC.jumpedOffLadder)
			{
				PC.canClimb = true;
			}
		}
	}
	
	private void OnTriggerExit2D (Collider2D other)
	{
		if (other.tag == "Player")
		{
			Timer jumpTimer = other.GetComponent<Timer> ();
			jumpTimer.resetTimer ();
			jumpTimer.startTimer ();
			PlayerController PC = other.GetComponent<PlayerController> ();
			PC.canClimb = false;
		}
	}
}
