/*
 * Checks the board end to end through the console host: every test first rebuilds the scene with
 * Host.Load, then drives it with clicks, drags and frame runs and reads the result back from the
 * printed text. Board and Count parse Host.Print, whose first line holds the labels and the rest
 * the rows from y = numberY down to 1. A row string's index i is the tile x = i + 1.
 */
using System;
using UnityEngine;
using Xunit;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class BoardTests
{
	// The labels, then the rows of the board, as the host prints them.
	static string[] Board ()
	{
		return Host.Print ().Split (new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}

	static int Count (char tile)
	{
		string[] board = Board ();
		// Skips the label line. Splitting on the tile gives one piece more than there are matches:
		// "#.#" gives three pieces, so 2.
		return string.Join ("", board, 1, board.Length - 1).Split (tile).Length - 1;
	}

	static void Play (float seconds)
	{
		// Host.Click already runs 3 frames (0.05 × 60) before the given seconds are run.
		Host.Click ("pause");
		Host.Frames (seconds);
	}

	[Fact]
	public void StartShowsTheBoardAndTheLabels ()
	{
		Host.Load ();
		Assert.Equal ("Paused | 30ms | 50x80 | 4 Sides", Board () [0]);
		// One label line plus the 50 rows.
		Assert.Equal (51, Board ().Length);
		// S sits at x = 39 and E at x = 43 (indices 38 and 42).
		Assert.Equal (new string ('.', 38) + "S...E" + new string ('.', 37), Host.Row (26));
	}

	[Fact]
	public void PlayNumbersTheWaveUntilEndAndTracesThePath ()
	{
		Host.Load ();
		Play (1);
		// Substring(34, 10) spans x = 35 to 44.
		Assert.Equal ("4321S***E.", Host.Row (26).Substring (34, 10));
		Assert.Equal ("Playing", Board () [0].Substring (0, 7));
	}

	[Fact]
	public void PauseDuringASearchPutsTheBoardBack ()
	{
		Host.Load ();
		string start = Host.Print ();
		Play (0.2f);
		Host.Click ("pause");
		Assert.Equal (start, Host.Print ());
	}

	[Fact]
	public void WallsAreDrawnGoneRoundAndErased ()
	{
		Host.Load ();
		Host.Drag ("41,24 41,25 41,26 41,27 41,28");
		Assert.Equal (5, Count ('#'));
		Play (2);
		Assert.Equal (9, Count ('*'));
		Host.Click ("pause");
		Host.Drag ("41,26 41,27");
		Assert.Equal ("S...E", Host.Row (26).Substring (38, 5));
		Assert.Equal (3, Count ('#'));
	}

	[Fact]
	public void DraggingStartAndEndMovesThemAndThePathFollows ()
	{
		Host.Load ();
		Host.Drag ("39,26 39,20");
		Host.Drag ("43,26 45,20");
		Assert.Equal (new string ('.', 80), Host.Row (26));
		Play (1);
		Assert.Equal ("S*****E", Host.Row (20).Substring (38, 7));
	}

	[Fact]
	public void EightSidesTakesTheDiagonal ()
	{
		Host.Load ();
		Host.Drag ("43,26 43,30");
		Play (1);
		// E now sits at 43,30, four across and four up from S at 39,26. With four sides that is 8
		// steps and 7 tiles between them. With eight sides it is 4 diagonal steps and 3 tiles
		// between.
		Assert.Equal (7, Count ('*'));
		Host.Click ("sides");
		Play (1);
		Assert.Equal (3, Count ('*'));
		Assert.Equal ('*', Host.Tile (41, 28));
		Assert.EndsWith ("8 Sides", Board () [0]);
		Host.Click ("pause");
		// Walls on E's four side neighbours still leave the diagonal through 42,29 open.
		Host.Drag ("42,30 43,29 44,30 43,31");
		Play (1);
		Assert.Equal (3, Count ('*'));
		Assert.Equal ('*', Host.Tile (42, 29));
	}

	[Fact]
	public void SlowSpeedTakesFewerSteps ()
	{
		Host.Load ();
		Host.Click ("speed");
		Play (0.25f);
		// Both clicks and Play(0.25) together run 3 + 3 + 15 frames, and only one numbered ring is
		// expected at 200ms.
		Assert.Equal (".1S1.", Host.Row (26).Substring (36, 5));
		Assert.Equal ("Playing | 200ms | 50x80 | 4 Sides", Board () [0]);
	}

	[Fact]
	public void SizeSwitchesToThirtyByThirtyAndBack ()
	{
		Host.Load ();
		GameObject old = Host.Manager ().cubes [1, 1];
		Host.Click ("size");
		// Nothing is expected to set the material again, so the replaced cube takes no part in
		// later frames.
		old.GetComponent<MeshRenderer> ().material = null;
		Host.Frames (0.05f);
		Assert.Null (old.GetComponent<MeshRenderer> ().material);
		Assert.Equal ("Paused | 30ms | 30x30 | 4 Sides", Board () [0]);
		Assert.Equal (31, Board ().Length);
		Assert.Equal (new string ('.', 13) + "S...E" + new string ('.', 12), Host.Row (16));
		Host.Click ("size");
		Assert.Equal ("Paused | 30ms | 50x80 | 4 Sides", Board () [0]);
		Assert.Equal (51, Board ().Length);
	}

	[Fact]
	public void ClearTakesWallsAwayAndPutsStartAndEndBack ()
	{
		Host.Load ();
		string start = Host.Print ();
		Host.Drag ("41,24 41,25");
		Host.Drag ("39,26 30,20");
		Play (0.5f);
		Host.Click ("clear");
		Assert.Equal (start, Host.Print ());
	}

	[Fact]
	public void EndShutInByWallsLeavesTheSearchWithNoPath ()
	{
		Host.Load ();
		Host.Drag ("42,26 43,25 44,26 43,27");
		Play (3);
		// A numbered tile shows only the last digit of its number.
		Assert.Equal ('6', Host.Tile (80, 1));
		Assert.Equal ('2', Host.Tile (1, 50));
		Assert.Equal (0, Count ('*'));
	}

	[Fact]
	public void DragWhilePlayingChangesNoTile ()
	{
		Host.Load ();
		string start = Host.Print ();
		Play (1);
		Host.Drag ("30,10 31,10");
		Host.Drag ("39,26 39,20");
		Host.Click ("pause");
		Assert.Equal (start, Host.Print ());
	}

	[Fact]
	public void StartAndEndDoNotTakeEachOthersTile ()
	{
		Host.Load ();
		string start = Host.Print ();
		Host.Drag ("39,26 43,26");
		Host.Drag ("43,26 39,26");
		Assert.Equal (start, Host.Print ());
	}
}
