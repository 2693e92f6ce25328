/*
 * Destroys the object carrying this component when it collides with anything tagged Lava, then
 * tells the GameManager found by the LevelManager tag to restart the scene.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
	private GameManager levelManager;
	
    private void Start ()
    {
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

    private void OnCollisionEnter2D (Collision2D other)
    {

		Debug.Log (other.gameObject.tag);
		if (other.gameObject.tag == "Lava")
		{
			Destroy (gameObject);

			levelManager.GameOver ();
		}
    }

}
