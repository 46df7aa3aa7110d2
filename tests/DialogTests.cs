/*
 * Drives the ad, help and message dialogs through the Play commands. Each test opens a level with
 * PuzzleTests.Level, sends text commands, and then checks the show output, the captured console
 * lines, PlayerPrefs and the static isShowing flags of Dialog and DialogManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class DialogTests
{
	[Fact]
	public void AdsInitializeTwoSecondsAfterThePuzzleStarts()
	{
		PuzzleTests.Level(1);
		Assert.False(Advertisement.isInitialized);
		// Level already waited 1 second after opening level 1, and ads were still off at that
		// point; this wait brings the puzzle to 2.6 seconds, past the two-second mark.
		Play.Then("wait 1.6");
		Assert.True(Advertisement.isInitialized);
	}

	[Fact]
	public void PaidHelpRedrawsInHelpModeUntilTheLastTwoMoves()
	{
		string shown = PuzzleTests.Level(4, "wait 2", "click Switch 1", "click Pause", "click Help", "show");
		Assert.Contains("Dialog: Watch a short video to see the solution? [Accept: Ok] [Back: Back]", shown);
		shown = Play.Then("click Accept", "wait 0.1", "show");
		Assert.Contains("Advertisement.Show rewardedVideoZone", shown);
		// Accepting redraws the level, so the move that Switch 1 spent comes back and the count
		// goes from 7 to 8.
		Assert.Contains("moves 8 (yellow)", shown);
		Assert.Contains("pointer at Switch 1", shown);
		Assert.Contains("pointer at Switch 2", Play.Then("click Switch 1", "show"));
		shown = Play.Then("click Switch 2", "click Switch 3", "show");
		Assert.DoesNotContain("pointer", shown);
		// After the last two moves no pointer is left, and no tile is printed in parentheses,
		// which is how the show output marks tiles that do not answer.
		Assert.DoesNotMatch(@"\([01xb]\)", shown);
	}

	[Fact]
	public void HintsEndingBeforeTheHandleLevelLeaveTheHandleOff()
	{
		string shown = PuzzleTests.Level(10, "wait 2", "click Pause", "click Help", "click Accept", "wait 0.1", "click Switch 2", "click Switch 3", "show");
		Assert.DoesNotContain("pointer", shown);
		Assert.Contains("handle off", shown);
		Assert.Contains("Handle does not answer", Play.Then("click Handle"));
	}

	[Fact]
	public void HelpWithoutAdsReadyExplainsWithBack()
	{
		// Without the two-second wait ads are not initialized, so Accept can only lead to the
		// not-available message.
		string shown = PuzzleTests.Level(4, "click Pause", "click Help", "click Accept", "show");
		Assert.Contains("Dialog: The video is not available now. Try again later. [Back: Back]", shown);
		Assert.DoesNotContain("Dialog", Play.Then("click Back", "show"));
	}

	[Fact]
	public void DialogButtonsCloseAndRunBackThenAccept()
	{
		PuzzleTests.Level(1);
		var ran = new List<string>();
		Dialog.CreateDialog("RateMessage", "Rate", () => ran.Add("accept"), () => ran.Add("back"));
		Assert.Contains("Dialog: Do you like the game? Please rate it. [Accept: Rate] [Back: Back]", Play.Then("show"));
		Play.Then("click Back");
		Assert.Equal(new[] { "back" }, ran);
		Assert.False(Dialog.isShowing);
		Assert.Null(GameObject.Find("Dialog"));
		Dialog.CreateDialog("RateMessage", "Rate", () => ran.Add("accept"), () => ran.Add("back"));
		Play.Then("click Accept");
		// Accept ran the back action first and then the accept action, so Accept closes the dialog
		// the way Back does before running its own action.
		Assert.Equal(new[] { "back", "back", "accept" }, ran);
		Dialog.CreateMessage("CloseToEndMessage", "OK");
		Assert.Contains("Dialog: Only a few puzzles left! [Back: OK]", Play.Then("show"));
	}

	[Fact]
	public void MilestonesShowTheHighestReachedOncePerDeviceFrom16()
	{
		PuzzleTests.Level(1);
		string Milestone(int level)
		{
			DialogManager.ShowMessage(level);
			string shown = Play.Then("show");
			Play.Then("click Dialog/MessagePanel/Back");
			return shown;
		}
		// Level 22 gets the rate message that level 19 gives in RateMilestoneOpensTheMarket, so
		// the later 19 finds it already shown. Level 40 likewise shows nothing after 31's message,
		// and 15 is below 16.
		Assert.DoesNotContain("Dialog", Milestone(15));
		Assert.Contains("Dialog: Do you like the game? Please rate it. [Accept: Rate] [Back: Back]", Milestone(22));
		Assert.DoesNotContain("Dialog", Milestone(19));
		Assert.Contains("Dialog: Want to play with the ball? [Back: Yes]", Milestone(27));
		Assert.Contains("Dialog: Only a few puzzles left! [Back: OK]", Milestone(31));
		Assert.DoesNotContain("Dialog", Milestone(40));
		Assert.Contains("Dialog: Time for a break: help the bird fly! [Back: OK]", Milestone(16));
		Assert.Equal(1, PlayerPrefs.GetInt("MessageShown_16"));
	}

	[Fact]
	public void RateMilestoneOpensTheMarket()
	{
		PuzzleTests.Level(1);
		DialogManager.ShowMessage(19);
		Assert.Contains("OpenURL: market://details?id=YOUR_APP_ID", Play.Then("click Accept"));
		Assert.False(DialogManager.isShowing);
	}
}
