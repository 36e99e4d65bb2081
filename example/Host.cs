// The console host: it plays the part of Unity and of the scene, which are not in this repository.
// It builds the scene's objects with the engine's stand-in, runs the frames, turns the commands
// typed on standard input into clicks and mouse drags, and prints the board as text.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// One frame is a sixtieth of a second. Frames rounds seconds times 60, so 0.05 s runs 3 frames
	/// and 0 or less runs none.
	/// </summary>
	const float frame = 1 / 60f;
	static GameObject[] labels;

	public static void Main ()
	{
		Load ();
		string line;
		while ((line = Console.ReadLine ()) != null)
		{
			string error = Command (line.Trim ());
			if (error != null)
			{
				Console.Error.WriteLine (error);
			}
		}
	}

	// Carries out one typed line; returns what is wrong with it, or null.
	static string Command (string line)
	{
		int space = line.IndexOf (' ');
		string verb = space < 0 ? line : line.Substring (0, space);
		string argument = space < 0 ? string.Empty : line.Substring (space + 1).Trim ();
		// The wait command reads its seconds in the invariant culture, so "0.5" parses the same
		// under any locale. A number that does not parse falls through to "unknown command".
		float seconds;
		// The whole line is compared here, so "print" followed by anything else is reported as
		// unknown.
		if (line == "print")
		{
			Console.Write (Print ());
		}
		else if (verb == "wait" && float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			Frames (seconds);
		}
		else if (verb == "drag" && argument.Length > 0)
		{
			string offBoard = Drag (argument);
			return offBoard == null ? null : "not a tile on the board: " + offBoard;
		}
		else if (verb != "click" || !Click (argument))
		{
			// Reached for an unknown verb, and also for click with a button name that Click
			// rejects. Click returns false before it runs any frames.
			return "unknown command: " + line;
		}
		return null;
	}

	// The scene: the objects that Unity's scene makes, with the values that it sets.
	public static void Load ()
	{
		// The cube prefab is an asset: made before the scene starts, it is not in it.
		GameObject cube = new GameObject ("Cube");
		CubeScript tile = cube.AddComponent<CubeScript> ();
		tile.white = new Material ("white");
		tile.yellow = new Material ("yellow");
		tile.green = new Material ("green");
		tile.red = new Material ("red");
		tile.grey = new Material ("grey");
		cube.AddComponent<MeshRenderer> ();
		new GameObject ("Text").AddComponent<TextMesh> ().transform.parent = cube.transform;
		// This must come after the prefab and before every scene object. Clearing the scene here
		// keeps the prefab's CubeScript out of the frame loop, and it would also drop anything
		// made before this line.
		Engine.NewScene ();

		StartUpScript manager = new GameObject ("GameManager").AddComponent<StartUpScript> ();
		manager.cube = cube;
		manager.numberX = 80;
		manager.numberY = 50;
		manager.sizeX = 0.96f;
		manager.sizeY = 0.76f;
		manager.spacingX = 1.06f;
		manager.spacingY = 0.86f;
		manager.alignX = 43f;
		manager.alignY = 19f;
		manager.duration = 0.03f;
		manager.DijstraTypeParent = false;

		// These indices fix the order that Print shows the labels in: pause, speed, size, sides.
		labels = new GameObject[4];
		PauseSlowPlayScript pause = new GameObject ("Pause").AddComponent<PauseSlowPlayScript> ();
		pause.text = Label (pause, 0);
		SpeedScript speed = new GameObject ("Speed").AddComponent<SpeedScript> ();
		speed.text = Label (speed, 1);
		SizeScript size = new GameObject ("Map Size").AddComponent<SizeScript> ();
		size.text = Label (size, 2);
		DijstraTypeScript sides = new GameObject ("Sides").AddComponent<DijstraTypeScript> ();
		sides.text = Label (sides, 3);
		new GameObject ("Clear").AddComponent<ClearScript> ();
		// Three frames, so every script's Start and then its Update run before the first command.
		Frames (0.05f);
	}

	// A button's label: a child object with a UI Text.
	static GameObject Label (Component button, int index)
	{
		labels [index] = new GameObject ("Text");
		labels [index].AddComponent<Text> ();
		labels [index].transform.parent = button.transform;
		return labels [index];
	}

	public static StartUpScript Manager ()
	{
		return GameObject.Find ("GameManager").GetComponent<StartUpScript> ();
	}

	// A left click on a button, then the frames that redraw every tile.
	public static bool Click (string button)
	{
		if (button == "pause")
		{
			GameObject.Find ("Pause").GetComponent<PauseSlowPlayScript> ().OnClick ();
		}
		else if (button == "speed")
		{
			GameObject.Find ("Speed").GetComponent<SpeedScript> ().OnClick ();
		}
		else if (button == "size")
		{
			GameObject.Find ("Map Size").GetComponent<SizeScript> ().OnClick ();
		}
		else if (button == "sides")
		{
			GameObject.Find ("Sides").GetComponent<DijstraTypeScript> ().OnClick ();
		}
		else if (button == "clear")
		{
			GameObject.Find ("Clear").GetComponent<ClearScript> ().OnClick ();
		}
		else
		{
			return false;
		}
		Frames (0.05f);
		return true;
	}

	public static void Frames (float seconds)
	{
		for (int i = (int) Math.Round (seconds * 60); i > 0; i--)
		{
			Engine.Frame (frame);
		}
	}

	// The left button held over each tile "X,Y" in turn, two frames on each, then released.
	// Returns the first tile that is not on the board, and then does nothing.
	public static string Drag (string tiles)
	{
		StartUpScript manager = Manager ();
		string[] path = tiles.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		GameObject[] cubes = new GameObject[path.Length];
		for (int i = 0; i < path.Length; i++)
		{
			string[] xy = path [i].Split (',');
			int x;
			int y;
			// Tiles count from 1 to numberX and from 1 to numberY. Every tile is checked before
			// the mouse is touched, so one bad tile leaves the button and the board as they were.
			if (xy.Length != 2 || !int.TryParse (xy [0], out x) || !int.TryParse (xy [1], out y) || x < 1 || y < 1 || x > manager.numberX || y > manager.numberY)
			{
				return path [i];
			}
			cubes [i] = manager.cubes [x, y];
		}
		Input.mouseButtons [0] = true;
		foreach (GameObject cube in cubes)
		{
			Input.mouseOver = cube;
			Engine.Frame (frame);
			Engine.Frame (frame);
		}
		Input.mouseButtons [0] = false;
		// One more frame with the button up, so the scripts see the release.
		Engine.Frame (frame);
		return null;
	}

	// What the player sees on a tile: S green, E red, # grey, * yellow, a white tile the last digit of its number, else '.'.
	public static char Tile (int x, int y)
	{
		GameObject cube = Manager ().cubes [x, y];
		string material = cube.GetComponent<MeshRenderer> ().material.name;
		string text = cube.GetComponentInChildren<TextMesh> ().text;
		// Colour is checked before the number, so a coloured tile never shows its digit.
		if (material == "green")
		{
			return 'S';
		}
		else if (material == "red")
		{
			return 'E';
		}
		else if (material == "grey")
		{
			return '#';
		}
		else if (material == "yellow")
		{
			return '*';
		}
		else if (text.Length > 0 && char.IsDigit (text [text.Length - 1]))
		{
			return text [text.Length - 1];
		}
		return '.';
	}

	public static string Row (int y)
	{
		StringBuilder row = new StringBuilder ();
		for (int x = 1; x <= Manager ().numberX; x++)
		{
			row.Append (Tile (x, y));
		}
		return row.ToString ();
	}

	// The four button labels on one line, then the board, top row first.
	public static string Print ()
	{
		string[] shown = new string[labels.Length];
		for (int i = 0; i < labels.Length; i++)
		{
			// This shows the second line of each label. A label text with no newline would throw
			// here.
			shown [i] = labels [i].GetComponent<Text> ().text.Split ('\n') [1].Trim ();
		}
		StringBuilder board = new StringBuilder (string.Join (" | ", shown)).Append ('\n');
		for (int y = Manager ().numberY; y >= 1; y--)
		{
			board.Append (Row (y)).Append ('\n');
		}
		return board.ToString ();
	}
}
