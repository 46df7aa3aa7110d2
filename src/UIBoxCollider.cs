/*
 * Adds a BoxCollider2D at Start, sized to the RectTransform and using the isTrigger setting.
 */
using UnityEngine;

public class UIBoxCollider : MonoBehaviour {
	public bool isTrigger;
	public BoxCollider2D collider;
	private RectTransform rect;

	// Use this for initialization
	void Start () {
		collider = gameObject.AddComponent<BoxCollider2D>();
		rect = GetComponent<RectTransform>();
		collider.isTrigger = isTrigger;
		collider.size = new Vector2 (rect.rect.width, rect.rect.height);
	}
}
