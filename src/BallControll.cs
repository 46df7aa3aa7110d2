/*
 * Runs a timed jump-over-obstacles round for a UI ball. Start sizes gravity, jump speed and start
 * height from the screen height and starts GenerateObstacles, which fills a five-slot array that
 * FixedUpdate slides left every physics step. Touching an object named Bottom starts GameOver.
 * GameOver freezes scrolling, waits two seconds and clears the obstacles. It then either restarts
 * the round or, once PLAY_TIME seconds have passed since Start, opens the closing dialog. The
 * shared gameOver flag blocks jumps, scrolling and repeat game-overs while a round is ending.
 */
using UnityEngine;
using System.Collections;

public class BallControll : MonoBehaviour {

	private Rigidbody2D body;
	private UICircleCollider collider;
	private GameObject button;
	private bool gameOver = false;
	/// <summary>
	/// Whole seconds from Time.time, set once in Start and never reset, so PLAY_TIME counts across
	/// every restarted round.
	/// </summary>
	private int startTime = 0;
	private int startHeight = 0;

	private Vector2 jumpVel;
	
	/// <summary>
	/// Scroll speed as a fraction of screen width per second: 0.35 on a 1000-pixel-wide screen is
	/// 350 units per second.
	/// </summary>
	private float speedK = 0.35f;

	public float MIN_WIDTH = 0.1f;
	public float MIN_DELTA = 1.0f;
	public float MAX_DELTA = 2.0f;
	public int PLAY_TIME = 40;

	/// <summary>
	/// Slot 0 holds the newest obstacle and the last slot the oldest.
	/// </summary>
	private GameObject[] obstacles = new GameObject[5];

	void Start () {
		startTime = (int)Time.time;
		collider = GetComponent<UICircleCollider>();
		GameObject.Find ("BallGameBack").GetComponent<Animator> ().speed = 1f;
		button = GameObject.Find ("Jump");
		button.GetComponentInChildren<Animator> ().SetBool ("isShowing", true);

		// Integer division: a 1080-pixel screen gives 54.
		startHeight = Screen.height / 20;
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, startHeight);
		body = GetComponent<Rigidbody2D> ();
		// Integer division before conversion: 1080 / 15 gives a gravity scale of 72.
		body.gravityScale = Screen.height / 15;
		// Float division: 1080 / 2.3 is about 469.6 upward.
		jumpVel = new Vector2 (0, Screen.height / 2.3f);
		this.StartCoroutine ("GenerateObstacles");
	}

	void FixedUpdate() {
		if (!gameOver) {		
			// With a 0.02 s fixed step on a 1000-pixel-wide screen this is 0.35 * 1000 * 0.02 = 7
			// units per step.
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
		// The first obstacle therefore appears at least 1 + MIN_DELTA seconds after the coroutine
		// starts.
		yield return  new WaitForSeconds (1.0f);
		while (true) {
			float deltaTime = Random.Range(MIN_DELTA, MAX_DELTA);
			yield return new WaitForSeconds(deltaTime);

			// The oldest obstacle is destroyed before the shift overwrites its slot, so none is
			// left orphaned in the scene.
			if (obstacles[obstacles.Length - 1] != null) {
				Destroy(obstacles[obstacles.Length - 1]);
			}
			for (int i = obstacles.Length - 1; i > 0; i--) {
				obstacles[i] = obstacles[i - 1];
			}
			obstacles [0] = Instantiate (Resources.Load ("Obstacle")) as GameObject;
			obstacles [0].transform.SetParent (GameObject.Find ("BallGameWindow").transform, false);
			obstacles [0].transform.SetAsLastSibling();

			Vector2 newMaxAnchor = obstacles [0].GetComponent<RectTransform> ().anchorMax;
			// Random.Range with ints excludes the upper bound, so the result is 1 or 2 and the
			// width is 0.1 or 0.2 of the parent.
			float width = MIN_WIDTH * Random.Range(1, 3);
			newMaxAnchor.x = obstacles[0].GetComponent<RectTransform>().anchorMin.x + width;
			obstacles [0].GetComponent<RectTransform>().anchorMax = newMaxAnchor;

			Vector2 newPosition = obstacles [0].GetComponent<RectTransform> ().anchoredPosition;
			// Shifts the new obstacle right by its own, already widened, width.
			newPosition.x += obstacles [0].GetComponent<RectTransform> ().rect.width;
			obstacles [0].GetComponent<RectTransform> ().anchoredPosition = newPosition;
		}
	}

	IEnumerator GameOver() {
		gameOver = true;
		this.StopCoroutine ("GenerateObstacles");
		GameObject.Find ("BallGameBack").GetComponent<Animator> ().speed = 0f;
		
		Vector2 newVelocity = body.velocity;
		// The ball gets a rightward push equal to the scroll speed while the obstacles stand
		// still.
		newVelocity.x += speedK * Screen.width;
		body.velocity = newVelocity;
		yield return new WaitForSeconds (2.0f);
		foreach (GameObject g in obstacles) {
			if (g != null) {
				Destroy (g);
			}
		}
		// On restart the clock is not reset, so rounds repeat only until the total time since
		// Start reaches PLAY_TIME.
		if (Time.time - startTime < PLAY_TIME) {
			GetComponent<RectTransform>().anchoredPosition = new Vector2 (0, startHeight);
			GetComponent<RectTransform>().rotation = Quaternion.identity;
			body.angularVelocity = 0;
			body.velocity = new Vector2 (0, 0);
			
			GameObject.Find ("BallGameBack").GetComponent<Animator> ().speed = 1f;
			// Restarting by name pairs with the by-name StopCoroutine above; gameOver is cleared
			// last so scrolling resumes only after the reset.
			this.StartCoroutine ("GenerateObstacles");
			gameOver = false;
		} else {
			Dialog.CreateMessage("AfterBallGameMessage", "Next", DialogManager.EndDialog, string.Empty);
			Destroy (GameObject.Find ("BallMessage"));
		}
	}

	public void Jump() {
		// Jumping is only allowed while the linecast in isGrounded finds the Floor below.
		if (!gameOver && collider.isGrounded()) {
				body.velocity = jumpVel;
		}
	}

	void OnCollisionEnter2D(Collision2D col) {
		if (!gameOver & col.gameObject.name.Equals ("Bottom")) {
			this.StartCoroutine("GameOver");
		}
	}
}
