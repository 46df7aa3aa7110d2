/*
 * Marks a segment between two normalized board points with a fading bar. Awake puts the object on
 * top of GameBoard and starts the fade; the caller then places it with ConfigHorizontal or
 * ConfigVertical.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Line : MonoBehaviour {
	float LINE_WIDTH = 0.02f;
	float LINE_OFFSET = 0.08f;

	void Awake() {
		this.transform.SetParent (GameObject.Find ("GameBoard").transform);
		this.transform.SetAsLastSibling();

		this.StartCoroutine("FadeCoroutine");
	}

	public void ConfigHorizontal(Vector2 p1, Vector2 p2) {
		RectTransform rect = this.GetComponent<RectTransform> ();
		// Only p1's y is used. The bar extends LINE_OFFSET past each end: x from 0.2 to 0.5 gives
		// anchors 0.12 to 0.58, with y of p1.y ± 0.01.
		rect.anchorMin = new Vector2 (Mathf.Min(p1.x, p2.x) - LINE_OFFSET, p1.y - LINE_WIDTH/2);
		rect.anchorMax = new Vector2 (Mathf.Max(p1.x, p2.x) + LINE_OFFSET, p1.y + LINE_WIDTH/2);
		// Zero offsets make the rect fill exactly its anchors.
		rect.offsetMax = new Vector2(0, 0);
		rect.offsetMin = new Vector2(0, 0);
	}

	public void ConfigVertical(Vector2 p1, Vector2 p2) {
		RectTransform rect = this.GetComponent<RectTransform> ();
		rect.anchorMin = new Vector2 (p1.x - LINE_WIDTH/2, Mathf.Min(p1.y, p2.y) - LINE_OFFSET);
		rect.anchorMax = new Vector2 (p1.x + LINE_WIDTH/2, Mathf.Max(p1.y, p2.y) + LINE_OFFSET);
		rect.offsetMax = new Vector2(0, 0);
		rect.offsetMin = new Vector2(0, 0);
	}

	IEnumerator FadeCoroutine() {
		Image i = this.GetComponent<Image>();
		yield return  new WaitForSeconds(0.3f);
		// Alpha falls by about 2 per second; the object is destroyed once alpha reaches 0.1, not
		// zero.
		while (i.color.a > 0.1f) {
			i.color = new Color (i.color.r, i.color.g, i.color.b, i.color.a - 2 * Time.deltaTime);
			yield return new WaitForFixedUpdate ();
		}
		Destroy (this.gameObject);
	}
}
