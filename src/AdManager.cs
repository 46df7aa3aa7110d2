/*
 * Shows rewarded Unity Ads and grants a puzzle hint when one plays. On supported platforms, Awake
 * starts a coroutine that initializes ads once the network is reachable and a ping completes.
 * ShowRewarded either plays an ad or reports failure. CallbackHandler turns the result into a
 * failure dialog or a PuzzleManager.Help call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;


public class AdManager : Singleton<AdManager>
{
	/// <summary>
	/// Set when an ad is requested before initialization. It ends the coroutine's 20-second wait
	/// early so the next connection check runs at once.
	/// </summary>
	bool forceInitTry;
	public override void Awake()
	{
		base.Awake();

		if (Advertisement.isSupported) {
			StartCoroutine("CheckInternetConnection");
		} 
		else {
			Debug.Log("Platform not supported");
		}
	}

	public void ShowRewarded()
	{
		if (!Advertisement.isInitialized) {
			forceInitTry = true;
			CallbackHandler(ShowResult.Failed);
		} else {
			// Prefers the rewardedVideoZone placement and falls back to the default placement
			// (null) when that one isn't ready.
			if (Advertisement.isReady("rewardedVideoZone")) {
				Advertisement.Show("rewardedVideoZone", new ShowOptions {
					pause = true,
					resultCallback = CallbackHandler
				});
			} 
			else if (Advertisement.isReady(null)) {
				Advertisement.Show(null, new ShowOptions {
					pause = true,
					resultCallback = CallbackHandler
				});
			}
			else {
				CallbackHandler(ShowResult.Failed);
			}
		}
	}

	public void CallbackHandler(ShowResult res)
	{
		if (res == ShowResult.Failed) {
			Dialog.CreateMessage("AdFailedMessage", "Back", null, string.Empty);
		}
		else {
			// Any result other than Failed grants the hint, including Skipped.
			PuzzleManager.instance.Help();
		}
	}

	IEnumerator CheckInternetConnection()
	{
		while (true) {
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				Ping myPing = new Ping("8.8.8.8");
				// The ping gets two seconds. If it hasn't finished by then, the loop waits up to
				// 20 more seconds before retrying.
				yield return new WaitForSeconds(2);
				if (myPing.isDone) {
					Advertisement.allowPrecache = true;
					Advertisement.Initialize("YOUR_GAME_ID", false);
					break;
				}
			}

			for (int i = 0;i<20;i++) {
				if (forceInitTry) {
					forceInitTry = false;
					break;
				} 
				yield return new WaitForSeconds(1);
			}
		}
	} 
}
