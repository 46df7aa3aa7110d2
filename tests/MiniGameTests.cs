/*
 * Plays the bird and ball mini-games, reached from levels 16 and 26 through Next and the dialog's
 * Back. Tests step time in 0.02-second waits until a run ends, then check heights, obstacle sizes
 * and the closing dialogs.
 */
using UnityEngine;
using Xunit;

public class MiniGameTests
{
	static float Height(string name) { return ((RectTransform)GameObject.Find(name).transform).anchoredPosition.y; }

	static RectTransform Rect(string path) { return (RectTransform)GameObject.Find(path).transform; }

	/// <summary>Runs until the game's back stops scrolling, which its GameOver does.</summary>
	static void UntilRunEnds(string back)
	{
		// The loop makes at most 1000 waits of 0.02 seconds, 20 seconds in all, so a run that
		// never ends stops the loop instead of hanging the test.
		for (int i = 0; i < 1000 && GameObject.Find(back) != null && GameObject.Find(back).GetComponent<Animator>().speed > 0; i++) Play.Then("wait 0.02");
	}

	[Fact]
	public void BirdHoversJumpsEndsOnCollisionAndCloses()
	{
		string shown = PuzzleTests.Level(16, "click Switch 1", "click Handle", "wait 4", "click Next", "wait 1", "click Back", "wait 1", "show");
		Assert.Contains("BirdMessage: bird at height 0, obstacles 0 [Jump]", shown);
		Play.Then("click Jump", "wait 0.2");
		Assert.True(Height("Bird") > 0);
		Play.Then("wait 1", "click Jump", "wait 0.9");
		// The gap between the top and bottom parts of an obstacle is 0.4 of their anchor space.
		Assert.Equal(0.4f, Rect("Obstacle/Top").anchorMin.y - Rect("Obstacle/Bottom").anchorMax.y, 3);
		UntilRunEnds("BirdGameBack");
		Assert.Contains("obstacles 1", Play.Then("show"));
		// 2.1 seconds after a run ends, the game restarts from height 0 with no obstacles.
		Assert.Contains("bird at height 0, obstacles 0", Play.Then("wait 2.1", "show"));
		string after = Play.Then("wait 40", "click Jump");
		UntilRunEnds("BirdGameBack");
		after = Play.Then("wait 2.1", "show");
		Assert.Contains("Dialog: Well flown! Back to the puzzles. [Back: Next]", after);
		Assert.DoesNotContain("BirdMessage", after);
		Assert.Contains("Level #17", Play.Then("click Back", "wait 0.1", "show"));
	}

	[Fact]
	public void BallJumpsOnlyFromTheFloorAndRestartsAfterABottom()
	{
		PuzzleTests.Level(26, "click Button 1", "click Button 2", "wait 4", "click Next", "wait 1", "click Back", "wait 1");
		Assert.Equal(30, Height("Ball"), 0);
		Play.Then("click Jump", "wait 0.2", "click Jump");
		// The second jump comes while the ball is in the air, and its upward speed stays below
		// 450.
		Assert.True(GameObject.Find("Ball").GetComponent<Rigidbody2D>().velocity.y < 450);
		UntilRunEnds("BallGameBack");
		float width = Rect("Obstacle").rect.width / Rect("BallGameWindow").rect.width;
		// The obstacle width is 0.1 or 0.2 of the window width, checked with a tolerance of 0.001.
		Assert.True(System.Math.Abs(width - 0.1f) < 0.001f || System.Math.Abs(width - 0.2f) < 0.001f);
		Assert.Contains("obstacles 0", Play.Then("wait 2.1", "show"));
		Assert.Equal(1f, GameObject.Find("BallGameBack").GetComponent<Animator>().speed);
		Play.Then("wait 40");
		UntilRunEnds("BallGameBack");
		string after = Play.Then("wait 2.1", "show");
		Assert.Contains("Dialog: Nice jumping! Back to the puzzles. [Back: Next]", after);
		Assert.DoesNotContain("BallMessage", after);
	}
}
