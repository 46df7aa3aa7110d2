/*
 * Supplies the English text for each phrase name the scenes' labels look up. Build.Common calls
 * Fill on the new LeanLocalization object, and Fill sets English as the current language before
 * adding one phrase per row, each with an English translation.
 */
using Lean;

/// <summary>The English text of every phrase name the scripts and scenes use (scene data).</summary>
public static class Phrases
{
	/// <summary>
	/// Each row is a phrase name followed by its English text. Names are matched exactly, so "OK"
	/// and "Ok" are two separate phrases.
	/// </summary>
	static readonly string[,] english = {
		{ "New", "New game" },
		{ "Continue", "Continue" },
		{ "Levels", "Levels" },
		{ "Reset", "Reset progress" },
		{ "Quit", "Quit" },
		{ "Back", "Back" },
		{ "Next", "Next" },
		{ "Restart", "Restart" },
		{ "Menu", "Menu" },
		{ "Resume", "Resume" },
		{ "Help", "Help" },
		{ "Jump", "Jump" },
		{ "OK", "OK" },
		{ "Ok", "Ok" },
		{ "Yes", "Yes" },
		{ "Rate", "Rate" },
		{ "EndMessage", "You have solved every puzzle! Would you rate the game?" },
		{ "HowToMessage", "Turn every switch on before the moves run out. A switch turns its neighbours too." },
		{ "HelpMessage", "Watch a short video to see the solution?" },
		{ "AdFailedMessage", "The video is not available now. Try again later." },
		{ "BeforeBirdGameMessage", "Time for a break: help the bird fly!" },
		{ "AfterBirdGameMessage", "Well flown! Back to the puzzles." },
		{ "RateMessage", "Do you like the game? Please rate it." },
		{ "BeforeBallGameMessage", "Want to play with the ball?" },
		{ "AfterBallGameMessage", "Nice jumping! Back to the puzzles." },
		{ "CloseToEndMessage", "Only a few puzzles left!" },
	};

	public static void Fill(LeanLocalization localization)
	{
		// GetTranslation looks up the translation for the current language, so this value must
		// match the language added below.
		localization.CurrentLanguage = "English";
		for (int i = 0; i < english.GetLength(0); i++)
		{
			// Fill appends without clearing, so calling it twice adds duplicate phrases, and Find
			// then returns the first one.
			var phrase = new LeanPhrase { Name = english[i, 0] };
			phrase.AddTranslation("English").Text = english[i, 1];
			localization.Phrases.Add(phrase);
		}
	}
}
