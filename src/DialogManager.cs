/*
 * Shows one-time progress dialogs tied to level numbers. ShowMessage picks the highest-threshold
 * entry in messages that the given level has reached. It skips that entry if PlayerPrefs records
 * it as shown; otherwise it marks it shown and opens a Dialog whose button starts a minigame
 * prefab, offers a rating or simply closes. isShowing is cleared by EndDialog, which only the
 * Comment and Rate dialogs wire up as a callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour 
{
	public static bool isShowing = false;

	private class Message
	{
		public enum MsgType
		{
			Comment,
			Rate,
			Bird,
			Ball
		};

		public MsgType type;
		public int level;
		public string text;
		public string b1;

		public Message(MsgType _type, int _level, string _text = "", string _b1 = "")
		{
			this.type = _type;
			this.level = _level;
			this.text = _text;
			this.b1 = _b1;
		}
	}

	/// <summary>
	/// The first entry must have the lowest threshold, because ShowMessage uses messages[0].level
	/// as the minimum level for any message.
	/// </summary>
	private static Message[] messages = new Message[] {
		new Message(Message.MsgType.Bird, 16, "BeforeBirdGameMessage", "OK"),
		new Message(Message.MsgType.Rate, 19, "RateMessage", "Rate"),
		new Message(Message.MsgType.Ball, 26, "BeforeBallGameMessage", "Yes"),
		new Message(Message.MsgType.Comment, 31, "CloseToEndMessage", "OK")
	};

	public static void ShowMessage(int l)
	{
		if (l < messages[0].level) {
			Debug.Log("User didn't reach level " + messages[0].level);
			return;
		}

		Message need_msg = messages[0];

		foreach (Message m in messages) {
			// Example: l = 27 passes the thresholds 16, 19 and 26 and keeps 26 (Ball); l = 40
			// keeps 31.
			if (m.level <= l && m.level > need_msg.level) {
				need_msg = m;
			}
		}

		Debug.Log("Showing message for level #" + l);
		Debug.Log("Msg type:" + need_msg.type);

		// The key uses the message's threshold, not the player's level, so each message appears at
		// most once across all the levels it covers.
		if (PlayerPrefs.GetInt("MessageShown_" + need_msg.level, 0) == 1) {
			Debug.Log("User has seen message for level #" + need_msg.level);
			return;
		}
		
		// The message is marked as seen before it is shown, so it counts as seen even if the
		// dialog is never closed.
		PlayerPrefs.SetInt("MessageShown_" + need_msg.level, 1);
		isShowing = true;

		switch (need_msg.type) 
		{
			case Message.MsgType.Comment:
				Dialog.CreateMessage(need_msg.text, need_msg.b1, EndDialog);
				break;

			case Message.MsgType.Rate:
				Dialog.CreateDialog(need_msg.text, 
					need_msg.b1, 
					PuzzleManager.Rate, EndDialog);
				break;

			case Message.MsgType.Bird:
				Dialog.CreateMessage(need_msg.text, need_msg.b1, StartBirdGame);
				break;

			case Message.MsgType.Ball:
				Dialog.CreateMessage(need_msg.text, need_msg.b1, StartBallGame);
				break;
		}
	}

	public static void StartBirdGame()
	{
		GameObject bird = Instantiate(Resources.Load("BirdMessage")) as GameObject;
		bird.transform.SetParent(GameObject.Find("Canvas").transform, false);
		bird.transform.SetAsLastSibling();
		bird.name = "BirdMessage";
	}

	public static void StartBallGame()
	{
		GameObject ball = Instantiate(Resources.Load("BallMessage")) as GameObject;
		ball.transform.SetParent(GameObject.Find("Canvas").transform, false);
		ball.transform.SetAsLastSibling();
		ball.name = "BallMessage";
	}

	public static void EndDialog()
	{
		isShowing = false;
	}
}
