/*
 * Pulling the handle toggles every Switch under the GameBoard object and counts as one move.
 */
using UnityEngine;

public class HandleSwitch : MonoBehaviour {
	protected void Start() {
		// The handle's button starts disabled, so it can't be pulled until other code enables it.
		GetComponentInChildren<UnityEngine.UI.Button>().enabled = false;
	}

	public void HandlePulled() {
		Debug.Log("Handle's pulled");
		var SwitchList = GameObject.Find("GameBoard").GetComponentsInChildren<Switch>();
		foreach (var sw in SwitchList) {
			sw.ChangeState();
		}

        PuzzleManager.instance.MoveMade();
    }
}
