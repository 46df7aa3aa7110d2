/*
 * Runs a timed fly-through-gaps round. The bird idles in its Fly animation until the first Jump.
 * That Jump starts GenerateObstacles and sets gameStarted, so FixedUpdate begins sliding a
 * three-slot obstacle array left. Every two seconds a new obstacle appears, with its Top and
 * Bottom children anchored to leave a gap of HOLE_SIZE at a random height. Any collision starts
 * GameOver, which stops spawning and clears the obstacles after two seconds. GameOver then either
 * sets the bird back to wait for the next Jump or, after PLAY_TIME seconds since Start, opens the
 * closing dialog.
 */
using UnityEngine;
using System.Collections;

public class BirdControl : MonoBehaviour {
	
	private Rigidbody2D body;
	private GameObject button;
	private bool gameStarted = false;
	private bool gameOver = false;
	private int startTime = 0;
	
	private Vector2 jumpVel;
	
	private float speedK = 0.3f;

	public float HOLE_SIZE = 0.4f;
	public int PLAY_TIME = 40;

	/// <summary>
	/// Slot 0 holds the newest obstacle; the oldest is destroyed when a fourth arrives.
	/// </summary>
	private GameObject[] obstacles = new GameObject[3];

	// Use this for initialization
	void Start () {
		startTime = (int)Time.time;
		GetComponent<Animator> ().SetBool ("Fly", true);
		GameObject.Find ("BirdGameBack").GetComponent<Animator> ().speed = 1f;
		button = GameObject.Find ("Jump");
		button.GetComponentInChildren<Animator> ().SetBool ("isShowing", true);

		body = GetComponent<Rigidbody2D> ();
		// Integer division: 1080 / 25 gives 43.
		body.gravityScale = Screen.height / 25;
		// Integer division: 1080 / 4 gives 270 upward.
		jumpVel = new Vector2 (0, Screen.height / 4);
	}
	
	void FixedUpdate() {
		// Obstacles move only between the first Jump and GameOver, which clears gameStarted.
		if (gameStarted) {
			float deltaX = speedK * Screen.width * Time.deltaTime;
			foreach (GameObject g in obstacles) {
				if (g != null) {
					Vector2 newPosition = g.GetComponent<RectTransform> ().anchoredPosition;
					newPosition.x -= deltaX;
					g.GetComponent<RectTransform> ().anchoredPosition = newPosition;
				}
			}
		}
	}
	
	IEnumerator GenerateObstacles() {
		while (true) {
			// The first obstacle appears two seconds after the first Jump.
			yield return new WaitForSeconds(2.0f);

			if (obstacles[obstacles.Length - 1] != null) {
				Destroy(obstacles[obstacles.Length - 1]);
			}
			for (int i = obstacles.Length - 1; i > 0; i--) {
				obstacles[i] = obstacles[i - 1];
			}

			obstacles [0] = Instantiate (Resources.Load ("Obstacle")) as GameObject;
			obstacles [0].transform.SetParent (GameObject.Find ("BirdGameWindow").transform, false);
			obstacles [0].transform.SetAsLastSibling();
		
			Vector2 newPosition = obstacles [0].GetComponent<RectTransform> ().anchoredPosition;
			newPosition.x += obstacles [0].GetComponent<RectTransform> ().rect.width;
			obstacles [0].GetComponent<RectTransform> ().anchoredPosition = newPosition;

			// With HOLE_SIZE 0.4 this ranges from 0.1 to 0.5, so the gap's top stays at or below
			// 0.9. For example, 0.3 puts the Bottom child's top at 0.3 and the Top child's bottom
			// at 0.7.
			float holeHeight = Random.Range(0.1f, 0.9f - HOLE_SIZE);

			foreach (Transform child in obstacles[0].transform) {
				if (child.name.Equals ("Top")) {
					Vector2 newTopPosition = child.gameObject.GetComponent<RectTransform>().anchorMin;
					newTopPosition.y = holeHeight + HOLE_SIZE;
					child.gameObject.GetComponent<RectTransform>().anchorMin = newTopPosition;
				}
				else if (child.name.Equals ("Bottom")) {
					Vector2 newBottomPosition = child.gameObject.GetComponent<RectTransform>().anchorMax;
					newBottomPosition.y = holeHeight;
					child.gameObject.GetComponent<RectTransform>().anchorMax = newBottomPosition;
				}
			}
		}
	}


	IEnumerator GameOver() {
		gameOver = true;
		// Clearing gameStarted also sends the next Jump into its starting branch, which is what
		// restarts obstacle generation.
		gameStarted = false;
		this.StopCoroutine ("GenerateObstacles");
		GameObject.Find ("BirdGameBack").GetComponent<Animator> ().speed = 0f;
		
		Vector2 newVelocity = body.velocity;
		newVelocity.x += speedK * Screen.width;
		body.velocity = newVelocity;
		yield return new WaitForSeconds (2.0f);
		foreach (GameObject g in obstacles) {
			if (g != null) {
				Destroy (g);
			}
		}
		if (Time.time - startTime < PLAY_TIME) {
			GetComponent<RectTransform>().anchoredPosition = new Vector2 (0, 0);
			GetComponent<RectTransform>().rotation = Quaternion.identity;
			GetComponent<Animator> ().SetBool ("Fly", true);
			GameObject.Find ("BirdGameBack").GetComponent<Animator> ().speed = 1f;
			// Obstacles are not restarted here; the next Jump starts them again.
			gameOver = false;
		} else {
			Dialog.CreateMessage("AfterBirdGameMessage", "Next", DialogManager.EndDialog, string.Empty);
			Destroy (GameObject.Find ("BirdMessage"));
		}
	}
	
	public void Jump() {
		if (!gameOver) {
			if (gameStarted) {
				body.velocity = jumpVel;
			} else {
				// Turning Fly off on the first Jump ends the idle animation.
				GetComponent<Animator> ().SetBool ("Fly", false);
				body.velocity = jumpVel;
				this.StartCoroutine ("GenerateObstacles");
				gameStarted = true;
			}
		}
	}

	/// <summary>
	/// The parameterless form means a collision with any object ends the round.
	/// </summary>
	void OnCollisionEnter2D() {
		if (!gameOver) {
				this.StartCoroutine ("GameOver");
		}
	}

	void OnTriggerEnter2D() {
		if (!gameOver && gameStarted) {

		}
	}
}
