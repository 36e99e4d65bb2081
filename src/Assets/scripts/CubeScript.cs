/*
 * One grid cell that draws itself from its State, turns mouse drags into wall, start and end
 * edits, and holds the visited flag and distance that StartUpScript's search reads and writes.
 * While the manager is paused, Update repaints by state, clears LINE cells and resets distance to
 * infinity. While running, it only colours LINE cells yellow. The mouse-state fields are static,
 * so the first cell pressed in a drag decides what every later cell in that drag does.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeScript : MonoBehaviour 
{
	public enum MouseState
	{
		NONE,
		WALL,
		START,
		END
	};

	public enum State
	{
		NONE,
		WALL,
		START,
		END,
		LINE
	} 

	public State currentState;
	/// <summary>
	/// Shared by every cell: the kind of cell the current drag began on.
	/// </summary>
	private static MouseState currentMouseState;
	/// <summary>
	/// True once the drag's first cell has been recorded; cleared when a hovered cell sees the left
	/// button up.
	/// </summary>
	private static bool setMouseState;

	public Material white;
	public Material yellow;
	public Material green;
	public Material red;
	public Material grey;

	private List<GameObject> neighbours;
	public int aliveNeighbours;
	private GameObject manager;
	private GameObject mapSize;
	public int posX;
	public int posY;
	public float sizeX;
	public float sizeY;
	public float spacingX;
	public float spacingY;
	public float alignX;
	public float alignY;
	/// <summary>
	/// Visited flag for the search; start, end and wall cells count as occupied, so the flood never
	/// enters them.
	/// </summary>
	private bool occupied;

	public float distance;

	// Use this for initialization
	void Start ()
	{
		mapSize = GameObject.Find ("Map Size");
		manager = GameObject.Find ("GameManager");
		// Turns the grid index into a world position; in the 80x50 layout posX 1 gives 1*1.06-43 =
		// -41.94 and posX 80 gives 41.8.
		this.transform.position = new Vector3 (posX * spacingX - alignX, posY * spacingY - alignY, 0);
		this.transform.localScale = new Vector3 (sizeX, sizeY, 0.01f);
		GetComponentInChildren<TextMesh> ().text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (manager.GetComponent<StartUpScript> ().isPaused) 
		{
			if (currentState == State.NONE) 
			{
				this.GetComponent<MeshRenderer> ().material = white;
				GetComponentInChildren<TextMesh> ().text = "∞";
				SetOccupied (false);

			}
			else if(currentState==State.START)
			{
				this.GetComponent<MeshRenderer> ().material = green;
				GetComponentInChildren<TextMesh> ().text = "S";
				SetOccupied (true);

			}
			else if(currentState==State.END)
			{
				this.GetComponent<MeshRenderer> ().material = red;
				GetComponentInChildren<TextMesh> ().text = "E";
				SetOccupied (true);
			}
			else if(currentState==State.WALL)
			{
				this.GetComponent<MeshRenderer> ().material = grey;
				GetComponentInChildren<TextMesh> ().text = string.Empty;
				SetOccupied (true);

			}
			else if(currentState==State.LINE)
			{
				// Path cells go back to empty while paused, and the NONE branch repaints them on
				// the next frame.
				currentState = State.NONE;
			}

			GetComponentInChildren<TextMesh> ().characterSize = 1;
			// Reset on every paused frame so that, in a new run, only the cells the flood reaches
			// hold finite distances.
			distance = float.PositiveInfinity;
		} 
		else 
		{ 
			if (currentState == State.LINE) 
			{
				this.GetComponent<MeshRenderer> ().material = yellow;

			}

			GetComponentInChildren<TextMesh> ().characterSize = 0.7f;
		}
	}

	void OnMouseOver()
	{
		if (manager.GetComponent<StartUpScript> ().isPaused) 
		{
			if (Input.GetMouseButton (0)) 
			{
				if (!setMouseState) 
				{
					if (currentState == State.NONE) 
					{
						currentMouseState = MouseState.NONE;

					} 
					else if (currentState == State.START) 
					{
						currentMouseState = MouseState.START;

					} 
					else if (currentState == State.END) 
					{
						currentMouseState = MouseState.END;

					} 
					else if (currentState == State.WALL) 
					{
						currentMouseState = MouseState.WALL;

					}
					setMouseState = true;
				} 
				else 
				{
					// A drag that began on an empty cell paints walls and one that began on a wall
					// erases them; start and end drags move that marker onto this cell through the
					// manager, skipping the other marker's cell.
					if (currentMouseState == MouseState.NONE && currentState == State.NONE) 
					{
						currentState = State.WALL;
					} 
					else if (currentMouseState == MouseState.START && currentState != State.END) 
					{
						manager.GetComponent<StartUpScript> ().SetGreen (posX, posY);
					} 
					else if (currentMouseState == MouseState.END && currentState != State.START) 
					{
						manager.GetComponent<StartUpScript> ().SetRed (posX, posY);
					} 
					else if (currentMouseState == MouseState.WALL && currentState == State.WALL) 
					{
						currentState = State.NONE;
					}
				}
			} 
			else 
			{
				setMouseState = false;
			}
		}
	}

	/// <summary>
	/// Unknown strings leave state and flag unchanged; occupied is set at once so the search sees
	/// it before the next Update.
	/// </summary>
	public void SetState(string state)
	{
		if (state == "NONE") 
		{
			this.currentState = State.NONE;
			this.occupied = false;
		}
		else if(state=="START")
		{
			this.currentState = State.START;
			this.occupied = true;
		}
		else if(state=="END")
		{
			this.currentState = State.END;
			this.occupied = true;
		}
		else if(state=="WALL")
		{
			this.currentState = State.WALL;
			this.occupied = true;
		}
		else if(state=="LINE")
		{
			this.currentState = State.LINE;
			this.occupied = true;
		}
	}

	public State GetState()
	{
		return this.currentState;
	}

	public void SetOccupied(bool b)
	{
		this.occupied = b;
	}

	public bool GetOccupied()
	{
		return this.occupied;
	}
}
