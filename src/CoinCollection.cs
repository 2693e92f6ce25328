/*
 * Lets this object pick up coins it bumps into, destroying each coin and passing coinValue to the
 * Boss, whose speed drops as its count reaches 1, 2 and 3.
 */
using UnityEngine;

public class CoinCollection : MonoBehaviour
{
	private Boss boss;
	public int coinValue;

    private void Start ()
    {
		// Start overwrites any Inspector value, so every coin counts as one.
		coinValue = 1;

		GameObject bossObject = GameObject.FindWithTag ("Boss");
		if (bossObject != null)
		{
			boss = bossObject.GetComponent <Boss> ();
		}
		if (boss == null)
		{
			Debug.Log ("Cannot find 'GameManager' script");
		}
    }

    private void OnCollisionEnter2D (Collision2D other)
    {
		Debug.Log (other.gameObject.tag);
		if (other.gameObject.tag == "Coin")
		{
			Destroy (other.gameObject);
			boss.AddCoins (coinValue);
		}
    }

}
