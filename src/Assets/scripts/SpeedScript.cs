/*
 * Switches the manager's step interval between 0.03 and 0.2 seconds; the label shows it in
 * milliseconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedScript : MonoBehaviour 
{
	public bool isSpeed;
	public GameObject text;
	private GameObject manager;

	void Start () 
	{
		isSpeed = true;
		manager = GameObject.Find ("GameManager");
		text.GetComponent<Text> ().text = "Currently : \n 30ms";
	}
	
	void Update () 
	{
		transform.localPosition = new Vector3 ((Screen.width / 2) - 150, (-Screen.height / 2) + 50, 0);
	}

	public void OnClick()
	{
		isSpeed = !isSpeed;

		if (isSpeed) 
		{
			text.GetComponent<Text> ().text = "Currently : \n 30ms";
			// The manager's Update reads this each frame, so the change applies to a running
			// search without pausing.
			manager.GetComponent<StartUpScript> ().duration = 0.03f;
		} 
		else 
		{
			text.GetComponent<Text> ().text = "Currently : \n 200ms";
			manager.GetComponent<StartUpScript> ().duration = 0.2f;
		}
	}
}
