/*
 * Play/pause button: a click flips the manager's isPaused and clears the cell numbers. Update
 * copies the manager's flag every frame, so pauses set by the other buttons also show in the
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseSlowPlayScript : MonoBehaviour 
{
	public bool isPaused;
	public GameObject text;
	public GameObject manager;

	void Start () 
	{
		isPaused = true;
		manager = GameObject.Find ("GameManager");
		text.GetComponent<Text> ().text = "Currently : \n Paused";
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.localPosition = new Vector3 ((-Screen.width / 2) + 50, (-Screen.height / 2) + 50, 0);
		isPaused = manager.GetComponent<StartUpScript> ().isPaused;
		if (isPaused) 
		{
			text.GetComponent<Text> ().text = "Currently : \n Paused";
		} 
		else 
		{
			text.GetComponent<Text> ().text = "Currently : \n Playing";
		}
	}

	public void OnClick()
	{
		isPaused = !isPaused;
		manager.GetComponent<StartUpScript> ().isPaused = isPaused;
		// Clears old distance numbers before a run starts writing new ones.
		manager.GetComponent<StartUpScript> ().CleanText ();

	}

}
