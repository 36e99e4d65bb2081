/*
 * Rebuilds the grid on click: the manager's tiles are destroyed and recreated, then the search is
 * paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearScript : MonoBehaviour 
{
	private GameObject manager;

	void Start () 
	{
		manager = GameObject.Find ("GameManager");
	}
	
	void Update () 
	{
		// Set every frame so the button stays 150 units in from the left edge and 50 up from the
		// bottom after a resize.
		transform.localPosition = new Vector3 ((-Screen.width / 2) + 150, (-Screen.height / 2) + 50, 0);
	}

	public void OnClick()
	{
		if (Input.GetMouseButton(1))
		{
			manager.GetComponent<StartUpScript> ().DestroyTiles ();
			manager.GetComponent<StartUpScript> ().SetTiles ();
		} 
		else 
		{
			manager.GetComponent<StartUpScript> ().DestroyTiles ();
			manager.GetComponent<StartUpScript> ().SetTiles ();
		}

		manager.GetComponent<StartUpScript> ().isPaused = true;


	}
}
