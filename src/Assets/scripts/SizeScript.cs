/*
 * Switches the grid between 80x50 and 30x30 cells, setting tile size, spacing and alignment on the
 * manager before rebuilding.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizeScript : MonoBehaviour 
{
	public bool isSmall;
	public GameObject text;
	private GameObject manager;

	void Start () 
	{
		isSmall = false;
		manager = GameObject.Find ("GameManager");
		text.GetComponent<Text> ().text = "Currently : \n 50x80";
	}
	
	void Update () 
	{
		transform.localPosition = new Vector3 ((Screen.width / 2) - 50, (-Screen.height / 2) + 50, 0);
	}

	public void OnClick()
	{
		isSmall = !isSmall;

		if (isSmall) 
		{
			text.GetComponent<Text> ().text = "Currently : \n 30x30";
			// DestroyTiles must run before numberX and numberY change, since it walks the old
			// bounds; SetTiles then allocates arrays for the new counts.
			manager.GetComponent<StartUpScript> ().DestroyTiles ();
			manager.GetComponent<StartUpScript> ().numberX = 30;
			manager.GetComponent<StartUpScript> ().numberY= 30;
			manager.GetComponent<StartUpScript> ().sizeX = 2.72f;
			manager.GetComponent<StartUpScript> ().sizeY = 1.35f;
			// Spacing is 0.1 larger than size on both axes, leaving a gap between tiles; with 30
			// columns posX maps to -40.78 through 41.0.
			manager.GetComponent<StartUpScript> ().spacingX = 2.82f;
			manager.GetComponent<StartUpScript> ().spacingY = 1.45f;
			manager.GetComponent<StartUpScript> ().alignX = 43.6f;
			manager.GetComponent<StartUpScript> ().alignY = 19.3f;
			manager.GetComponent<StartUpScript> ().SetTiles ();
		} 
		else 
		{
			text.GetComponent<Text> ().text = "Currently : \n 50x80";
			manager.GetComponent<StartUpScript> ().DestroyTiles ();
			manager.GetComponent<StartUpScript> ().numberX = 80;
			manager.GetComponent<StartUpScript> ().numberY= 50;
			manager.GetComponent<StartUpScript> ().sizeX = 0.96f;
			manager.GetComponent<StartUpScript> ().sizeY = 0.76f;
			manager.GetComponent<StartUpScript> ().spacingX = 1.06f;
			manager.GetComponent<StartUpScript> ().spacingY = 0.86f;
			manager.GetComponent<StartUpScript> ().alignX = 43f;
			manager.GetComponent<StartUpScript> ().alignY = 19f;
			manager.GetComponent<StartUpScript> ().SetTiles ();
		}
	
		// Pausing makes the new tiles draw their states and reset their distances.
		manager.GetComponent<StartUpScript> ().isPaused = true;
	}
}
