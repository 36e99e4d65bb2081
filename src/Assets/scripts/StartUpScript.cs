/*
 * Owns the grid and runs a step-by-step breadth-first flood from the start cell to the end cell,
 * then walks a path back. SetTiles builds a padded array of cell objects, and while unpaused
 * Update calls Check every duration seconds. Each Check expands the cells whose distance equals
 * the current turn and numbers their unvisited neighbours. Once a neighbour is the end cell,
 * TraceBack runs one cell per step along falling distances until the start cell is adjacent.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartUpScript : MonoBehaviour 
{
	public GameObject cube;
	public bool isPaused;
	/// <summary>
	/// Indexed 1..numberX by 1..numberY; index 0 and numberX+1 stay null, so diagonal lookups one
	/// past the edge compare against null and stay in range.
	/// </summary>
	public GameObject[,] cubes;
	public int[,] map;
	public int numberX;
	public int numberY;
	public float sizeX;
	public float sizeY;
	public float spacingX;
 	public float spacingY;
	public float alignX;
	public float alignY;
	private float timer;
	public float duration;
	public bool DijstraTypeParent;
	public GameObject greenCube;
	public GameObject redCube;
	static int turn;
	static int callBack;
	/// <summary>
	/// Set once the end cell is reached; from then on each Check extends the path instead of the
	/// flood.
	/// </summary>
	bool calledBefore;
	/// <summary>
	/// The cell the path reached last; the next TraceBack starts here.
	/// </summary>
	int callBackX;
	int callBackY;

	void Start ()
	{
		turn = 0;
	    timer = 0;
		isPaused = true;
		SetTiles();
	}
	
	void Update () 
	{
		if (!isPaused) 
		{
			// At 0.03 and about 0.0167 s per frame at 60 fps, a step fires every second frame, and
			// the leftover time is dropped.
			timer += Time.deltaTime;
			if (timer > duration) 
			{
				Check ();
				timer = 0;
			}
		}
		else 
		{
			// Reset on every paused frame so pressing play restarts the flood from turn 0.
			turn = 0;
			callBack = 0;
			calledBefore = false;
		}
	}

	public void SetGreen(int x, int y)
	{
		// The old marker is cleared first, so picking the cell that already holds it leaves it
		// START.
		greenCube.GetComponent<CubeScript> ().SetState ("NONE");
		greenCube = cubes [x, y];
		cubes [x,y].GetComponent<CubeScript> ().SetState ("START");
	}

	public void SetRed(int x, int y)
	{
		redCube.GetComponent<CubeScript> ().SetState ("NONE");
		redCube = cubes [x, y];
		cubes [x,y].GetComponent<CubeScript> ().SetState ("END");
	}



	public void SetTiles()
	{
		// The two extra rows and columns form the null border.
		map = new int[numberX+2, numberY+2];
		cubes = new GameObject[numberX+2, numberY+2];
		for (int i=1; i<numberX+1; i++) 
		{
			for (int j=1; j<numberY+1; j++) 
			{
				GameObject tempCube = Instantiate (cube, new Vector3 (i-20, j-10, 0), Quaternion.identity) as GameObject;
				tempCube.GetComponent<CubeScript> ().posX = i;
				tempCube.GetComponent<CubeScript> ().posY = j;
				tempCube.GetComponent<CubeScript> ().sizeX = sizeX;
				tempCube.GetComponent<CubeScript> ().sizeY = sizeY;
				tempCube.GetComponent<CubeScript> ().spacingX = spacingX;
				tempCube.GetComponent<CubeScript> ().spacingY = spacingY;
				tempCube.GetComponent<CubeScript> ().alignX = alignX;
				tempCube.GetComponent<CubeScript> ().alignY = alignY;
				cubes[i,j] = tempCube;
			}
		}
		// Start and end sit four columns apart on the middle row: for 80x50, (82/2-2, 52/2) =
		// (39,26) and (43,26).
		cubes [(numberX+2)/2-2, (numberY+2)/2].GetComponent<CubeScript> ().SetState("START");
		greenCube = cubes[(numberX+2)/2-2, (numberY+2)/2];
		cubes [(numberX+2)/2+2, (numberY+2)/2].GetComponent<CubeScript> ().SetState("END");
		redCube = cubes[(numberX+2)/2+2, (numberY+2)/2];
	}

	/// <summary>
	/// Hands off to TraceBack if any neighbour is the end cell. Otherwise it marks each unoccupied
	/// in-grid neighbour visited with distance turn, which equals currentTurn, so that cell joins
	/// the next layer.
	/// </summary>
	void SetNeighbour(int i, int j, int currentTurn)
	{
		if (i > 1) 
		{
			if (cubes [i - 1, j] == redCube) 
			{
				TraceBack (redCube.GetComponent<CubeScript> ().posX, redCube.GetComponent<CubeScript> ().posY);
				return;
			}
		}


		if (j > 1) 
		{
			if (cubes [i, j - 1] == redCube) 
			{
				TraceBack (redCube.GetComponent<CubeScript> ().posX, redCube.GetComponent<CubeScript> ().posY);
				return;
			}
		}

		if (i < numberX) 
		{
			if (cubes [i + 1, j] == redCube) 
			{
				TraceBack (redCube.GetComponent<CubeScript> ().posX, redCube.GetComponent<CubeScript> ().posY);
				return;
			}
		}

		if (j < numberY) 
		{
			if (cubes [i, j + 1] == redCube) 
			{
				TraceBack (redCube.GetComponent<CubeScript> ().posX, redCube.GetComponent<CubeScript> ().posY);
				return;
			}
		}

		if (DijstraTypeParent) 
		{
			// Diagonals need no bound checks here, because indices just outside the grid land on
			// the null border.
			if (cubes [i - 1, j - 1] == redCube || cubes [i + 1, j - 1] == redCube || cubes [i - 1, j + 1] == redCube || cubes [i + 1, j + 1] == redCube) 
			{
				TraceBack (redCube.GetComponent<CubeScript> ().posX, redCube.GetComponent<CubeScript> ().posY);
				return;
			}
		}

		if (i > 1 && !cubes [i - 1, j].GetComponent<CubeScript> ().GetOccupied()) 
		{
			cubes [i - 1, j].GetComponentInChildren<TextMesh> ().text = currentTurn.ToString ();
			cubes [i - 1, j].GetComponent<CubeScript> ().SetOccupied (true);
			cubes [i - 1, j].GetComponent<CubeScript> ().distance = turn;
		}

		if (j > 1 && !cubes [i, j - 1].GetComponent<CubeScript> ().GetOccupied()) 
		{
			cubes [i, j - 1].GetComponentInChildren<TextMesh> ().text = currentTurn.ToString ();
			cubes [i, j - 1].GetComponent<CubeScript> ().SetOccupied (true);
			cubes [i, j - 1].GetComponent<CubeScript> ().distance = turn;
		}

		if (i < numberX && !cubes [i + 1, j].GetComponent<CubeScript> ().GetOccupied()) 
		{
			cubes [i + 1, j].GetComponentInChildren<TextMesh> ().text = currentTurn.ToString ();
			cubes [i + 1, j].GetComponent<CubeScript> ().SetOccupied (true);
			cubes [i + 1, j].GetComponent<CubeScript> ().distance = turn;
		}

		if (j < numberY && !cubes [i, j + 1].GetComponent<CubeScript> ().GetOccupied()) 
		{
			cubes [i, j + 1].GetComponentInChildren<TextMesh> ().text = currentTurn.ToString ();
			cubes [i, j + 1].GetComponent<CubeScript> ().SetOccupied (true);
			cubes [i, j + 1].GetComponent<CubeScript> ().distance = turn;
		}

		if (DijstraTypeParent) 
		{
			if (j > 1 && i > 1) 
			{
				if (!cubes [i - 1, j - 1].GetComponent<CubeScript> ().GetOccupied ()) 
				{
					cubes [i - 1, j - 1].GetComponentInChildren<TextMesh> ().text = currentTurn.ToString ();
					cubes [i - 1, j - 1].GetComponent<CubeScript> ().SetOccupied (true);
					cubes [i - 1, j - 1].GetComponent<CubeScript> ().distance = turn;
				}
			}

			if (j > 1 && i < numberX) 
			{
				if (!cubes [i + 1, j - 1].GetComponent<CubeScript> ().GetOccupied ()) 
				{
					cubes [i + 1, j - 1].GetComponentInChildren<TextMesh> ().text = currentTurn.ToString ();
					cubes [i + 1, j - 1].GetComponent<CubeScript> ().SetOccupied (true);
					cubes [i + 1, j - 1].GetComponent<CubeScript> ().distance = turn;
				}
			}

			if (j < numberY && i > 1) 
			{
				if (!cubes [i - 1, j + 1].GetComponent<CubeScript> ().GetOccupied ()) 
				{
					cubes [i - 1, j + 1].GetComponentInChildren<TextMesh> ().text = currentTurn.ToString ();
					cubes [i - 1, j + 1].GetComponent<CubeScript> ().SetOccupied (true);
					cubes [i - 1, j + 1].GetComponent<CubeScript> ().distance = turn;
				}
			}

			if (j < numberY && i < numberX) 
			{
				if (!cubes [i + 1, j + 1].GetComponent<CubeScript> ().GetOccupied ()) 
				{
					cubes [i + 1, j + 1].GetComponentInChildren<TextMesh> ().text = currentTurn.ToString ();
					cubes [i + 1, j + 1].GetComponent<CubeScript> ().SetOccupied (true);
					cubes [i + 1, j + 1].GetComponent<CubeScript> ().distance = turn;
				}
			}
		}
	}

	/// <summary>
	/// Returns once the start cell is adjacent. Otherwise it moves one cell toward it: the
	/// neighbour with the smallest distance is marked LINE and its position stored for the next
	/// Check. For example, among neighbours at 4, 5 and 6, the 4 is chosen.
	/// </summary>
	void TraceBack(int i, int j)
	{
		if (i > 1) 
		{
			if (cubes [i - 1, j] == greenCube) 
			{
				return;
			}
		}


		if (j > 1) 
		{
			if (cubes [i, j - 1] == greenCube) 
			{
				return;
			}
		}

		if (i < numberX) 
		{
			if (cubes [i + 1, j] == greenCube) 
			{
				return;
			}
		}

		if (j < numberY) 
		{
			if (cubes [i, j + 1] == greenCube) 
			{
				return;
			}
		}

		if (DijstraTypeParent) 
		{
			if (i > 1 && j > 1) 
			{
				if (cubes [i - 1, j - 1] == greenCube) 
				{
					return;
				}
			}

			if (j > 1 && i < numberX) 
			{
				if (cubes [i + 1, j - 1] == greenCube) 
				{
					return;
				}
			}

			if (i < numberX && j < numberY) 
			{
				if (cubes [i + 1, j + 1] == greenCube) 
				{
					return;
				}
			}

			if (j < numberY && i > 1) 
			{
				if (cubes [i - 1, j + 1] == greenCube) 
				{
					return;
				}
			}
		}

		if (!calledBefore) 
		{
			callBack = turn;
			// From here on, Check calls TraceBack instead of expanding.
			calledBefore = true;
		}

		List<GameObject> neighbours = new List<GameObject> ();

		if (i > 1) 
		{
			neighbours.Add (cubes[i-1, j]);
		}

		if (i < numberX) 
		{
			neighbours.Add (cubes[i+1, j]);
		}

		if (j > 1) 
		{
			neighbours.Add (cubes[i, j-1]);
		}

		if (j < numberY) 
		{
			neighbours.Add (cubes[i, j+1]);
		}

		if (DijstraTypeParent) 
		{
			if (i > 1 && j > 1) 
			{
				neighbours.Add (cubes[i-1, j-1]);
			}

			if (i < numberX && j < numberY) 
			{
				neighbours.Add (cubes[i+1, j+1]);
			}

			if (j > 1 && i < numberX) 
			{
				neighbours.Add (cubes[i+1, j-1]);
			}

			if (j < numberY && i > 1) 
			{
				neighbours.Add (cubes[i-1, j+1]);
			}
		}

		int idx = -1;
		// Strict less-than keeps the first of equal distances, so orthogonal neighbours, listed
		// first, win ties over diagonals.
		float shortest = float.PositiveInfinity;
		for (int k = 0; k < neighbours.Count; k++) 
		{
			if (neighbours [k].GetComponent<CubeScript> ().distance < shortest) 
			{
				shortest = neighbours [k].GetComponent<CubeScript> ().distance;
				idx = k;
			}
		}

		callBackX = neighbours [idx].GetComponent<CubeScript> ().posX;
		callBackY = neighbours [idx].GetComponent<CubeScript> ().posY;

		// LINE also sets occupied; the cell keeps its distance, so the next step moves on to a
		// lower one.
		neighbours [idx].GetComponent<CubeScript> ().SetState ("LINE");
	}

	/// <summary>
	/// Copies every element of ori into copy by index; copy must be at least as large as ori in
	/// both dimensions.
	/// </summary>
	void CopySize(int[,] ori, int[,] copy)
	{
		for (int i = 0; i < ori.GetLength (0); i++) 
		{
			for (int j = 0; j < ori.GetLength (1); j++) 
			{
				copy [i, j] = ori [i, j];
			}
		}
	}

	void Check()
	{
		// The layer is gathered before turn is incremented, so it holds the cells numbered on the
		// last step, and cells marked during this step wait for the next Check.
		List<GameObject> turnCheck = new List<GameObject> ();

		for (int i = 1; i < numberX + 1; i++) 
		{
			for (int j = 1; j < numberY + 1; j++) 
			{
				if (cubes [i, j].GetComponent<CubeScript> ().distance == turn) 
				{
					turnCheck.Add (cubes [i, j]);
				}
			}
		}

		turn++;
		// On turn 1 no cell has distance 0, since the start cell's stays infinite, so expansion
		// begins from the start cell itself.
		if (turn == 1) 
		{
			SetNeighbour (greenCube.GetComponent<CubeScript> ().posX, greenCube.GetComponent<CubeScript> ().posY, turn);
		} 
		else 
		{
			if (!calledBefore) 
			{
				for (int i = 0; i < turnCheck.Count; i++) 
				{
					SetNeighbour (turnCheck [i].GetComponent<CubeScript> ().posX, turnCheck [i].GetComponent<CubeScript> ().posY, turn);
				}
			} 
			else 
			{
				TraceBack (callBackX, callBackY);
			}

		}
	}

	/// <summary>
	/// Destroys only the objects; the arrays still hold them until SetTiles reallocates.
	/// </summary>
	public void DestroyTiles()
	{
		for (int i=1; i<numberX+1; i++) 
		{
			for (int j=1; j<numberY+1; j++) 
			{
				Destroy (cubes[i,j]);
			}
		}
	}

	public void CleanText()
	{
		for (int i=1; i<numberX+1; i++) 
		{
			for (int j=1; j<numberY+1; j++) 
			{
				cubes[i,j].GetComponentInChildren<TextMesh> ().text = string.Empty ;
			}
		}
	}
}
