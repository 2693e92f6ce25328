/*
 * Reloads the current scene on the first Update after GameOver is called, and the reload brings
 * fresh false flags.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	private bool gameOver;
	private bool restart;

	void Start ()
	{
		gameOver = false;
		restart = false;
	}

	private void Update ()
	{
		if (gameOver == true)
		{
			restart = true;
		}
		if (restart == true)
		{
			Application.LoadLevel (Application.loadedLevel);
		}
	}

	public void GameOver()
	{
		gameOver = true;
	}
}
