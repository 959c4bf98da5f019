/*
 * Keeps the puzzle catalogue as static lookups, with no state of its own beyond PlayerPrefs.
 * Puzzles are identified by number: tutorials use 1 to 9 and main puzzles use 100 to 114. Callers
 * walk a run by starting at GetFirstPuzzle and calling GetNextPuzzle until it returns -1. The id
 * picks the display name and the tutorial text. Each id's solved flag lives in PlayerPrefs under a
 * key built from the id, and the bulk check and reset read and write those flags along the main
 * run.
 */
using UnityEngine;


public class Puzzles {
	private const int MAX_LEVEL = 15;
	private const int MAX_TUTORIAL_LEVEL = 9;

	/// <summary>
	/// Returns 15, which matches the ids 100 through 114 that GetNextPuzzle walks from
	/// GetFirstPuzzle.
	/// </summary>
	public static int GetCount() {
		return MAX_LEVEL;
	}
	
	/// <summary>
	/// Builds the PlayerPrefs key by prefixing the letter A, so puzzle 105 is stored under A105.
	/// </summary>
	public static string GetPuzzleKey(int i) {
		return "A" + i; 
	}
	
	public static int GetFirstPuzzle() {
		return 100;
	}
	
	/// <summary>
	/// Adds one and returns -1 past the end of either run, so 9 and 114 both lead to -1 and callers
	/// stop on a negative result. Any other id, even one outside both runs, simply gets one added.
	/// </summary>
	public static int GetNextPuzzle(int iprev) {
		int i = iprev + 1;
		if (i == 10 || i == 115) i = -1;
		return i;
	}
	
	/// <summary>
	/// Only tutorial ids 1 to 9 have text; any other id yields the empty string.
	/// </summary>
	public static string GetTutorialMessage(int i) {
		switch(i) {
		case 1:
			return "Welcome to Pawns!\n\n" +
				"Your mission is to get the pawns into their wooden box. " + 
				"This tutorial will teach you how to play.\n\n" +
				"On this level the pawns will go straight into " +
				"the goal. Press the Play button below to start them " +
				" moving, press it again to pause. (The other button rewinds the puzzle.)\n\n" +
				"Once all pawns are safe you will be taken to the next level.";
		case 2:
			return "PLACING ARROWS\n\n" +
				"On this level the pawns will miss their goal unless you tell them where to go.\n\n" +
				"Pawns will follow arrows you put on the board. Note the arrow on the top left. " +
				"The number next to it indicates that you have 5 arrows you can place on the board.\n\n" +
				"Click on the board to place an arrow there. Then pick a direction for the arrow " +
				"(or select the red symbol to remove it.)\n\n" +
				"After an arrow is placed, you can click on it again to redirect it or remove it.\n\n" +
				"If a pawn falls off the edge, rewind the puzzle and try again.";			
		case 3:
			return "OBSTACLES\n\n" +
				"Direct these pawns around the obstacles to their goal.\n\n" +
				"If a pawn hits a checker, rewind the puzzle to try again.\n\n" +
				"Hint: You can add or remove arrows while the game is paused, but you must rewind the puzzle " +
				"before you can press the play button again.";
		case 4:
			return "KEYS\n\n" +
				"Tell the pawns to run over every key. Once every key is gone, the locked goal will open " +
				"and the pawns can safely enter it.";
		case 5:
			return "BLACK AND WHITE ARROWS\n\n" +
				"All pawns follow the black-and-white arrows. But black pawns will not follow white arrows, " +
				"and white pawns will not follow black arrows.\n\n" +
				"Click on one of the arrows in the top left to select which color " +
				"arrow you want to put on the board next.\n\n" +
				"Note: pawns that bump into each other are lost. If this happens rewind the puzzle " +
				"and try again.";

		case 6:
			return "BLACK AND WHITE GOALS\n\n" +
				"If one goal is dark and the other light, then the dark one will only accept black pawns. " +
				"White pawns must go the to lighter goal.\n\n" +
				"Tip: You can use the spacebar to quickly switch to a new arrow color.";
				
		case 7:
			return "ENEMY CHESS PIECES\n\n" +
				"When a pawn enters a square, enemy chess pieces will try to capture it if they can legally " +
				"move onto that square.\n\n" +
				"In this puzzle, black pawns must avoid moving next to the white king.\n\n" +
				"They can move next to the black king though, because they are the same color.";
				
		case 8:
			return "FRIENDLY CHESS PIECES\n\n" +
				"Now it gets tricky! The white rook will move to capture any black pawn that crosses " +
				"the middle of the board.\n\n" +
				"However, if you can make the rook move through a space protected by the black king, " +
				"the king will capture the rook!\n\n" +
				"Move the black pawns along the lower edge of the board. This will force the white rook " +
				"to move through the spaces protected by the king.";
				
		case 9:
			return "TIMING\n\n" +
				"Some puzzles involve timing. If a square is blocked some of the time you may find that " +
				"some pawns can get past and others can't.\n\n" +
				"In this puzzle, find a path where your pawns have the correct timing to pass through.";
				
		default:
			return "";
		}
	}

	/// <summary>
	/// Every id below 10 counts as a tutorial, including zero and negatives.
	/// </summary>
	public static bool IsTutorialPuzzle(int i)
	{
		return i < 10;
	}
	
	/// <summary>
	/// Main puzzles are renumbered from 1 in the label, so id 100 becomes "Puzzle 1: Take The Long
	/// Way Home". Ids without a title end in ???.
	/// </summary>
	public static string GetPuzzleName(int i) {
		string s;
		if (IsTutorialPuzzle(i)) {
			s = "Tutorial " + i + ": ";
		}
		else {
			s = "Puzzle " + (i - 99) + ": ";
		}
		switch(i) {
		case 1:
			s += "Goals";
			break;
		case 2:
			s += "Arrows";
			break;
		case 3:
			s += "Obstacles";
			break;
		case 4:
			s += "Locks and Keys";
			break;
		case 5:
			s += "Colored Arrows";
			break;
		case 6:
			s += "Colored Goals";
			break;			
		case 7:
			s += "Enemies";
			break;
		case 8:
			s += "Enemies of Enemies";
			break;
		case 9:
			s += "Timing";
			break;
		case 100:
			s += "Take The Long Way Home";
			break;
		case 101:
			s += "Time Out";
			break;
		case 102:
			s += "Keys 'n Checkers";
			break;
		case 103:
			s += "Opening Time";
			break;
		case 104:
			s += "Kings In Corners";
			break;
		case 105:
			s += "Time To Kill";
			break;
		case 106:
			s += "Three Rooks";
			break;
		case 107:
			s += "Two Paths";
			break;
		case 108:
			s += "Three Rooks and A Headache";
			break;
		case 109:
			s += "Maze Time";
			break;
		case 110:
			s += "Three Rooks and A King";
			break;
		case 111:
			s += "Pawns Helping Pawns";
			break;
		case 112:
			s += "Pawns Helping Pawns 2";
			break;
		case 113:
			s += "By Rook Or By Crook";
			break;
		case 114:
			s += "After You";
			break;
		default:
			s += "???";
			break;
		}
		
		return s;
	}
	
	/// <summary>
	/// PlayerPrefs returns 0 for a key that was never saved, so a puzzle counts as unsolved until
	/// SetIsSolved stores 1.
	/// </summary>
	public static bool IsSolved(int i) {
		return PlayerPrefs.GetInt(GetPuzzleKey(i)) > 0;
	}
	
	/// <summary>
	/// Stores 1 for solved and 0 otherwise, and IsSolved treats any positive value as solved.
	/// </summary>
	public static void SetIsSolved(int i, bool fSolved) {
		PlayerPrefs.SetInt(GetPuzzleKey(i), fSolved ? 1 : 0);
	}

	/// <summary>
	/// Walks only the main run from 100 to 114, so an unsolved tutorial does not make this return
	/// false.
	/// </summary>
	public static bool AreAllPuzzlesSolved()
	{
		// The loop stops at the first unsolved puzzle.
		bool fUnsolvedFound = false;		// true if puzzle found that is not solved
		int iPuzzle = GetFirstPuzzle();
		while (iPuzzle >= 0 && !fUnsolvedFound) {
			// if not yet solved, exit
			fUnsolvedFound = !IsSolved(iPuzzle);
			iPuzzle = GetNextPuzzle(iPuzzle);
		}
		// if any puzzle unsolved return false, else return true		
		return !fUnsolvedFound;
	}
	
	/// <summary>
	/// Writes 0 for each main puzzle from 100 to 114 instead of deleting the keys, and leaves the
	/// tutorial keys unchanged.
	/// </summary>
	public static void ResetAll()
	{
		int iPuzzle = GetFirstPuzzle();
		while (iPuzzle >= 0) {
			// reset solved flag
			SetIsSolved(iPuzzle, false);

			iPuzzle = GetNextPuzzle(iPuzzle);
		}
	}
	
}
