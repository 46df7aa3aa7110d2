/*
 * Checks the main menu and the level menu through the Play commands. Tests start with Play.Fresh,
 * seed progress through PlayerPrefs keys such as LevelsCompleted and LevelResult_n, and then read
 * the show text, RectTransform anchors and saved values.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Throws if the object is missing or its transform is not a RectTransform, which fails the
	/// test at that point.
	/// </summary>
	static RectTransform Rect(string name) { return (RectTransform)GameObject.Find(name).transform; }

	[Fact]
	public void StartShowsMainMenuWithTheLevelGridBehindIt()
	{
		string shown = Play.Fresh("wait 2", "show");
		Assert.Contains("MainMenu [New: New game] [Levels] [Reset: Reset progress] [Quit]", shown);
		Assert.Contains("LevelMenu hidden: 1(0 chickens) 2(locked)", shown);
		Assert.Equal(32, GameObject.Find("LevelHolder").transform.childCount);
		Assert.Null(GameObject.Find("Loader"));
	}

	[Fact]
	public void IntroTriggersItsStateWhichShowsMainMenu()
	{
		Play.Fresh("wait 0.1");
		Assert.True(GameObject.Find("Intro").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Intro"));
		Assert.Equal(1f, GameObject.Find("MainMenu").GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void PlayLoadsTheReachedLevelClampedAfterTheOutTransition()
	{
		Play.Fresh("wait 1");
		// 40 is past the 32 levels, so New opens the last one: it is shown as Level #32 and saved
		// 0-based as CurrentLevel 31. At 0.3 seconds the main menu still exists during its out
		// transition.
		PlayerPrefs.SetInt("LevelsCompleted", 40);
		Play.Then("click New", "wait 0.3");
		Assert.NotNull(GameObject.Find("MainMenu"));
		Assert.Contains("Level #32", Play.Then("wait 1", "show"));
		Assert.Equal(31, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Fact]
	public void LevelMenuListsLevelsByPageAndBackReturns()
	{
		Play.Fresh();
		// LevelResult_2 is level 3's key, since keys are 0-based. With only that key set, the menu
		// shows level 3 open while level 2 stays locked, so a level opens by having its key, not
		// by its order.
		PlayerPrefs.SetInt("LevelResult_2", 0);
		string shown = Play.Then("wait 1", "click Levels", "show");
		Assert.Contains("MainMenu hidden", shown);
		Assert.Contains("LevelMenu page 1: 1(0 chickens) 2(locked) 3(0 chickens)", shown);
		Assert.Equal("13", GameObject.Find("LevelHolder/13").GetComponentInChildren<UnityEngine.UI.Text>().text);
		// 3 columns by 4 rows a page; level 13 starts page 2 one screen to the right of level 1.
		Assert.Equal(Rect("LevelHolder/1").anchorMin + new Vector2(1, 0), Rect("LevelHolder/13").anchorMin);
		// Levels run across three columns, so level 4 starts the second row, a quarter of the
		// holder lower.
		Assert.Equal(Rect("LevelHolder/1").anchorMin + new Vector2(0, -1f / 4), Rect("LevelHolder/4").anchorMin);
		// The four rows of a page lie within the holder.
		Assert.True(Rect("LevelHolder/1").anchorMax.y <= 1 && Rect("LevelHolder/10").anchorMin.y >= 0);
		Assert.Contains("MainMenu [New: New game] [Levels]", Play.Then("click Back", "show"));
		Assert.Contains("Level #3 ", Play.Then("click Levels", "click 3", "wait 1", "show"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Fact]
	public void LockedLevelTakesNoTapAndAnUnlockedOneOpens()
	{
		Play.Fresh("wait 1", "click Levels", "click 7", "wait 1");
		Assert.NotNull(GameObject.Find("LevelHolder"));
		Assert.Null(GameObject.Find("GameBoard"));
		Assert.Contains("Level #1 ", Play.Then("click 1", "wait 1", "show"));
	}

	[Fact]
	public void DragsTurnPagesWithinTheFirstAndLast()
	{
		Play.Fresh("wait 1", "click Levels");
		Assert.Equal(2, GameObject.Find("LevelHolder").GetComponent<SlidingPanel>().pages);
		// Dragging right on the first page stays there. A drag of -360 turns to page 2, and a drag
		// of -2000 from there ends on page 3.
		Assert.Contains("page 1:", Play.Then("drag LevelHolder 300", "wait 1", "show"));
		Assert.Contains("page 2:", Play.Then("drag LevelHolder -360", "wait 1", "show"));
		Assert.Contains("page 3:", Play.Then("drag LevelHolder -2000", "wait 1", "show"));

		Play.Fresh("wait 1", "click Levels");
		// With a third drag argument, a drag of -200 leaves page 1 in place, while -430 turns to
		// page 2.
		Assert.Contains("page 1:", Play.Then("drag LevelHolder -200 3", "wait 1", "show"));
		Play.Fresh("wait 1", "click Levels");
		Assert.Contains("page 2:", Play.Then("drag LevelHolder -430 3", "wait 1", "show"));
	}

	[Fact]
	public void ASlowDragRightAfterAnotherLeavesThePage()
	{
		Play.Fresh("wait 1", "click Levels", "drag LevelHolder -360", "wait 1");
		Assert.Contains("page 2:", Play.Then("drag LevelHolder -50 2", "wait 1", "show"));
	}

	[Fact]
	public void CompletedLevelShowsContinueAndResetClearsProgress()
	{
		Play.Fresh("wait 1", "click New", "wait 1", "click Switch 1", "wait 4", "click Next", "wait 1", "click Pause", "click PauseMenu/Menu", "wait 1");
		Assert.Contains("[New: Continue]", Play.Then("show"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsCompleted"));
		Play.Then("click Reset");
		// Reset puts LevelsCompleted back to 0, leaves level 1 open with result 0, and removes the
		// later result keys, so level 2 is locked again.
		Assert.Equal(0, PlayerPrefs.GetInt("LevelsCompleted", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelResult_0", -1));
		Assert.False(PlayerPrefs.HasKey("LevelResult_1"));
	}

	[Fact]
	public void SavesKeptInAFileCarryALevelSolvedInOneRunIntoTheNext()
	{
		string file = System.IO.Path.GetTempFileName();
		try
		{
			Play.Fresh();
			// Game.Start with a path keeps saves in that file. Starting again with the same file
			// restores level 1's three chickens and unlocks level 2.
			Game.Start(file);
			Play.Then("wait 1", "click New", "wait 1", "click Switch 1", "wait 4");
			Game.Start(file);
			string shown = Play.Then("wait 1", "show");
			Assert.Contains("[New: Continue]", shown);
			Assert.Contains("1(3 chickens) 2(0 chickens) 3(locked)", shown);
		}
		finally
		{
			System.IO.File.Delete(file);
		}
	}

	[Fact]
	public void QuitAddsPlayTimeSendsTheEventAndQuits()
	{
		Play.Fresh("wait 1");
		PlayerPrefs.SetInt("TimeInGame", 100);
		string output = Play.Then("wait 5", "click Quit");
		// TimeInGame was set to 100 one second into the run. Quitting after 5 more seconds gives
		// 106, so all 6 seconds since the start are added, not just those after the value was set.
		Assert.Contains("Analytics: Quit {Time_In_Game: 106, Progress: Puzzle_0}", output);
		Assert.Equal(106, PlayerPrefs.GetInt("TimeInGame"));
		Assert.True(Host.quit);
	}
}
