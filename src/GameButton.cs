/*
 * Pressing a button toggles the nearest Switch in each of the eight directions around it, then
 * records one move.
 */
using UnityEngine;

public class GameButton : MonoBehaviour {
	public void ButtonPressed() {
		Debug.Log(gameObject.name + " is pressed");
		Vector2[] directions = new[] {
			Vector2.right, -Vector2.right, 
			Vector2.up, -Vector2.up,
			new Vector2(1,1), new Vector2(1,-1), new Vector2(-1,1), new Vector2(-1,-1)
		};

		foreach (var direction in directions) {
			var rays = Physics2D.RaycastAll(gameObject.transform.position, direction);
			// RaycastAll orders hits by distance, and index 0 is taken to be this button's own
			// collider. rays[1] is therefore the first other object in that direction, and it is
			// toggled only if it is tagged Switch.
			if (rays.Length > 1) {
				var o = rays[1].collider.gameObject;

				if (o.tag == "Switch") {
					o.GetComponent<Switch>().ChangeState();
				}
			}
		}
	    PuzzleManager.instance.MoveMade();
	}
}
