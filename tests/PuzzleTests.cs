/*
 * Covers the puzzle board. Level opens a given level from a fresh run, and the tests click
 * switches, buttons and the handle by name. They compare the show text, in which each board row is
 * indented by two spaces and tiles that do not answer are in parentheses, along with moves, medal
 * colour, diode and handle state, and the saved results.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
	/// <summary>A fresh run with the given level (1-based) unlocked and opened from the level menu.</summary>
	public static string Level(int number, params string[] then)
	{
		Play.Fresh();
		// Keys 0 to number-1 unlock levels 1 to number, because the keys are 0-based.
		// LevelsCompleted is set to the number of levels before this one.
		for (int i = 0; i < number; i++) PlayerPrefs.SetInt("LevelResult_" + i, 0);
		PlayerPrefs.SetInt("LevelsCompleted", number - 1);
		Play.Then("wait 1", "click Levels");
		// There are twelve levels to a page: level 13 needs one drag, and level 32 needs (32-1)/12
		// = 2.
		for (int page = 0; page < (number - 1) / 12; page++) Play.Then("drag LevelHolder -360", "wait 1");
		Play.Then("click " + number, "wait 1");
		return Play.Then(then);
	}

	static string Board(params string[] rows) { return string.Join("\n", rows.Select(r => "  " + r)); }

	[Fact]
	public void DrawingPlacesOneNamedTilePerMapCharAndShowsMoves()
	{
		string shown = Level(4, "show");
		Assert.Contains("Level #4  moves 8 (yellow)  diode DiodeRed  handle off\n" + Board("0 0 0", "0 x 0", "1 0 0"), shown);
		var names = GameObject.Find("GameBoard").transform.Cast<Transform>().Select(t => t.name).ToArray();
		Assert.Equal(new[] { "Switch 1", "Switch 2", "Switch 3", "Switch 4" }, names.Take(4));
		Assert.StartsWith("Untagged ", names[4]);
		// The x at index 4 is named Untagged plus a suffix, and the switch numbers skip it, so the
		// eight switches run from 1 to 8.
		Assert.Equal(new[] { "Switch 5", "Switch 6", "Switch 7", "Switch 8" }, names.Skip(5));
		var first = (RectTransform)GameObject.Find("Switch 1").transform;
		Assert.Equal(new Vector2(0.15f, 0.65f), first.anchorMin);
	}

	[Fact]
	public void SwitchTogglesRunsUpToTheFirstOtherTileAndDrawsFadingLines()
	{
		string shown = Level(4, "click Switch 1", "show");
		Assert.Contains("moves 7 (yellow)", shown);
		// Switch 1 flipped itself, the rest of its printed row and its column, so the 1 at the
		// start of row three became 0. Two guide lines are drawn, and they are gone after a
		// second.
		Assert.Contains(Board("1 1 1", "1 x 0", "0 0 0") + "\nguide lines 2", shown);
		Assert.DoesNotContain("guide lines", Play.Then("wait 1", "show"));
		// Switch 7, the middle of the bottom row, flips that whole row. Its upward run stops at
		// the x, so the middle row stays 1 x 0.
		Assert.Contains(Board("1 1 1", "1 x 0", "1 1 1"), Play.Then("click Switch 7", "show"));
	}

	[Fact]
	public void WrenchTogglesTheNearestSwitchInEightDirections()
	{
		string shown = Level(32, "click Button 1", "show");
		Assert.Contains("moves 3 (yellow)", shown);
		// Solved: the Blocker covers the board.
		Assert.Contains(Board("(1) (1) (1)", "(1) (b) (1)", "(1) (1) (1)"), shown);
	}

	[Fact]
	public void HandleFlipsEverySwitchAndCountsAMove()
	{
		string shown = Level(12, "show");
		Assert.Contains("moves 5 (yellow)  diode DiodeRed  handle on", shown);
		Assert.Contains("moves 4", Play.Then("click Handle", "show"));
		// Before the click the board held one switch that was on and four that were off, so
		// flipping every switch gives one off and four on.
		Assert.Equal(new[] { false, true, true, true, true }, Switches());
	}

	public static bool[] Switches()
	{
		return GameObject.Find("GameBoard").GetComponentsInChildren<Switch>().Select(s => s.isOn).ToArray();
	}

	[Fact]
	public void MovesCountDownThroughMedalColoursAndStopAtZero()
	{
		Level(4);
		// Nine clicks start from 8 moves. After the fifth click 3 are left, still yellow; the
		// sixth gives 2 in grey, the seventh gives 1 in bronze, and the ninth still shows 0.
		string[] shown = Enumerable.Range(0, 9).Select(_ => Play.Then("click Switch 5", "show")).ToArray();
		Assert.Contains("moves 3 (yellow)", shown[4]);
		Assert.Contains("moves 2 (grey)", shown[5]);
		Assert.Contains("moves 1 (bronze)", shown[6]);
		Assert.Contains("moves 0 (bronze)", shown[8]);
	}

	[Fact]
	public void SolvingBlocksLocksLightsTheDiodeAndRecordsTheResult()
	{
		string output = Level(1, "click Switch 1");
		Assert.True(GameObject.Find("Blocker").GetComponent<CanvasGroup>().blocksRaycasts);
		output += Play.Then("wait 1.1");
		Assert.True(AudioManager.instance.track["Lock"].isPlaying);
		Assert.Contains("diode DiodeGreen", Play.Then("show"));
		output += Play.Then("wait 3", "show");
		Assert.Contains("EndMenu chickens 3 [Next] [Restart]", output);
		Assert.False(GameObject.Find("Blocker").GetComponent<CanvasGroup>().blocksRaycasts);
		// Solving level 1 in one move gives three chickens, and result key 1, set to 0, unlocks
		// level 2.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelResult_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelResult_1", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsCompleted"));
		Assert.Contains("Analytics: Solved {Puzzle: Puzzle_0, Points: 3, Help: True}", output);
		Assert.Contains("Analytics: PuzzleResult_0 {Points: 3, Help: True}", output);
	}

	[Fact]
	public void TapsReachOnlyWhatIsOnTopNotTheBoardUnderADialogOrTheBlocker()
	{
		Level(3);
		Dialog.CreateMessage("CloseToEndMessage", "OK");
		Assert.Contains("Switch 1 does not answer", Play.Then("click Switch 1"));
		Assert.Contains(Board("(0) (0) x (0) (0)"), Play.Then("show"));
		// Back closes the dialog. Switch 4 and Switch 1 then solve level 3 in two moves, so Switch
		// 3 no longer answers and 3 of the 5 moves remain.
		string shown = Play.Then("click Back", "click Switch 4", "click Switch 1", "click Switch 3", "wait 4", "show");
		Assert.Contains("Switch 3 does not answer", shown);
		Assert.Contains("moves 3 (yellow)  diode DiodeGreen  handle off\n" + Board("(1) (1) x (1) (1)") + "\nEndMenu chickens 3", shown);
	}

	[Fact]
	public void AWorseResultKeepsTheBestAndLeavesProgress()
	{
		Level(3);
		PlayerPrefs.SetInt("LevelResult_2", 2);
		PlayerPrefs.SetInt("LevelResult_3", 0);
		string shown = Play.Then("click Switch 1", "click Switch 1", "click Switch 1", "click Switch 3", "wait 4", "show");
		// Four of the five moves leave 1, which gives 1 chicken. The saved 2 is kept, and
		// LevelsCompleted stays at the 2 that Level set.
		Assert.Contains("EndMenu chickens 1", shown);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelResult_2"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsCompleted"));
	}

	[Fact]
	public void OutOfMovesShowsGameOverAndTheFirstLossExplainsOnRestart()
	{
		// Five clicks of Switch 1 use all five moves and leave the board unsolved.
		string output = Level(3, "click Switch 1", "click Switch 1", "click Switch 1", "click Switch 1", "click Switch 1", "show");
		Assert.Contains("GameOverMenu [Restart] [Menu]", output);
		Assert.Contains("Analytics: GameOver {Puzzle: Puzzle_2}", output);
		string shown = Play.Then("click GameOverMenu/Restart", "wait 1", "show");
		Assert.Contains("moves 5 (yellow)  diode DiodeRed  handle off\n" + Board("(0) (0) x (0) (0)"), shown);
		Assert.DoesNotContain("GameOverMenu", shown);
		Assert.Contains("Dialog: Turn every switch on", shown);
		Play.Then("click Back", "click Switch 1", "click Switch 1", "click Switch 1", "click Switch 1", "click Switch 1");
		// Only the first loss shows the explaining dialog; the second restart shows none.
		Assert.DoesNotContain("Dialog", Play.Then("click GameOverMenu/Restart", "wait 1", "show"));
	}

	[Fact]
	public void NextOpensTheFollowingLevelAndTheLastOffersRating()
	{
		Assert.Contains("Level #2  moves 4", Level(1, "click Switch 1", "wait 4", "click Next", "wait 1", "show"));
		string output = Level(32, "click Button 1", "wait 4", "click Next", "show");
		Assert.Contains("Dialog: You have solved every puzzle! Would you rate the game? [Accept: Rate] [Back: Back]", output);
		Assert.Contains("OpenURL: market://details?id=YOUR_APP_ID", Play.Then("click Accept", "wait 1"));
		Assert.NotNull(GameObject.Find("MainMenu"));
		// Closing the rate dialog with Back also returns to the main menu.
		Level(32, "click Button 1", "wait 4", "click Next", "click Back", "wait 1");
		Assert.NotNull(GameObject.Find("MainMenu"));
	}

	[Fact]
	public void PauseOffersHelpOnlyOutsideHelpModeAndBeforeTheLastLevel()
	{
		Assert.Contains("PauseMenu [Resume] [Menu]\n", Level(1, "click Pause", "show") + "\n");
		Assert.Equal(0.338f, ((RectTransform)GameObject.Find("PauseMenu/Menu").transform).anchorMin.y);
		Assert.Contains("PauseMenu [Resume] [Help] [Menu]", Level(2, "click Pause", "show"));
		// With the Help button added, the Menu button sits lower, at 0.226 instead of 0.338.
		Assert.Equal(0.226f, ((RectTransform)GameObject.Find("PauseMenu/Menu").transform).anchorMin.y);
		Assert.DoesNotContain("PauseMenu", Play.Then("click Resume", "wait 0.1", "show"));
		Assert.Contains("PauseMenu [Resume] [Menu]\n", Level(32, "click Pause", "show") + "\n");
		Play.Then("click PauseMenu/Menu", "wait 0.1");
		Assert.NotNull(GameObject.Find("MainMenu"));
	}

	[Fact]
	public void HintsPointAtEachMoveAndOnlyThatControlAnswers()
	{
		string shown = Level(12, "show");
		Assert.Contains(Board("(1) x (0)", "x (0) x", "(0) x (0)") + "\npointer at Handle", shown);
		shown = Play.Then("click Handle", "show");
		// Clicking the handle flipped every switch, and now only Switch 1 is unbracketed and
		// pointed at.
		Assert.Contains("handle off\n" + Board("0 x (1)", "x (1) x", "(1) x (1)") + "\npointer at Switch 1", shown);
		shown = Play.Then("click Switch 1", "show");
		Assert.DoesNotContain("pointer", shown);
		// Once the hints end, every Button under the Canvas is enabled again.
		Assert.All(GameObject.Find("Canvas").GetComponentsInChildren<Button>(), b => Assert.True(b.enabled));
	}
}
