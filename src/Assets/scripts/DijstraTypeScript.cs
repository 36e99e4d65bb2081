/*
 * Switches between 4- and 8-neighbour search: each click flips the manager's DijstraTypeParent
 * flag, which adds diagonal moves to expansion and traceback, updates the label and pauses so the
 * next run starts over.
 */
using UnityEngine;
using UnityEngine.UI;

public class DijstraTypeScript : MonoBehaviour 
{
	public bool isParent;
	public GameObject text;
	private GameObject manager;

	void Start () 
	{
		isParent = false;
		manager = GameObject.Find ("GameManager");
		text.GetComponent<Text> ().text = "Currently : \n 4 Sides";
	}
	
	void Update () 
	{
		transform.localPosition = new Vector3 ((Screen.width / 2) - 250, (-Screen.height / 2) + 50, 0);
	}

	public void OnClick()
	{
		isParent = !isParent;

		if (isParent) 
		{
			text.GetComponent<Text> ().text = "Currently : \n 8 Sides";
			manager.GetComponent<StartUpScript> ().DijstraTypeParent = true;
		} 
		else 
		{
			text.GetComponent<Text> ().text = "Currently : \n 4 Sides";
			manager.GetComponent<StartUpScript> ().DijstraTypeParent = false;
		}

		// Pausing resets the manager's turn counters and every cell's distance.
		manager.GetComponent<StartUpScript> ().isPaused = true;
	}
}
