/*
 * Adds a CircleCollider2D at Start with half the RectTransform width as its radius, and tests for
 * floor contact beneath it.
 */
using UnityEngine;

public class UICircleCollider : MonoBehaviour {
	public bool isTrigger;
	public CircleCollider2D collider;
	private RectTransform rect;

	// Use this for initialization
	void Start () {
		collider = gameObject.AddComponent<CircleCollider2D>();
		rect = GetComponent<RectTransform>();
		collider.isTrigger = isTrigger;
		collider.radius = rect.rect.width / 2;
	}

	public bool isGrounded() {
		// Casts from the centre down to just past the radius and reports true if any hit collider
		// is named Floor.
		RaycastHit2D[] raycasts = Physics2D.LinecastAll (transform.position, new Vector2 (transform.position.x, transform.position.y - collider.radius - 0.1f));
		foreach (RaycastHit2D rch in raycasts) {
			if (rch.collider.name == "Floor") {
				return true;
			}
		}
		return false;
	}
}
