/*
 * Toggles a switch and each run of switches next to it in the four axis directions, then reports
 * one move. SwitchPressed casts a ray right, left, up and down from the switch's pivot and flips
 * every switch it hits until it meets a collider that is not tagged Switch. While doing so it
 * tracks the outermost anchor midpoints reached, so early levels can draw a horizontal and a
 * vertical line across the toggled cross.
 */
using UnityEngine;

public class Switch : MonoBehaviour{

	public bool isOn;
	protected Animator animator;

    protected void Awake()
    {
		
		// GetComponentInChildren also searches this object itself, and the Animator is read from
		// the first Image found, so that Image must carry an Animator or the next line fails.
		animator = gameObject.GetComponentInChildren<UnityEngine.UI.Image>().GetComponent("Animator") as Animator;
		// Matches the animation to the inspector value before any press.
		animator.SetBool ("isOn", isOn);
    }
    public void SwitchPressed(){
        ChangeState();
        Vector2 left = TransformPos(GetComponent<RectTransform>());   //transform position of current switch
        Vector2 right = left, up = left, down = left;
         
        //Start cast at pivot point
        RaycastHit2D[] hits = Physics2D.RaycastAll(gameObject.transform.position, Vector2.right); //hit right
        // Index 0 is skipped because it is taken as this switch's own collider, since the ray
        // starts at its pivot. The first hit not tagged Switch ends the walk, so only an unbroken
        // run is toggled.
        for (int i = 1; i < hits.Length; i++)
        {
            GameObject curr = hits[i].collider.gameObject;
            if (curr.tag == "Switch")   
            {
                curr.GetComponent<Switch>().ChangeState();
                RectTransform rt = curr.GetComponent<RectTransform>();
                // Example: this switch spans anchors x 0.2 to 0.4, so right.x starts at 0.3. A hit
                // switch with anchorMin.x 0.5 passes the test, and right becomes its midpoint, say
                // 0.6, which later hits must exceed.
                if (rt.anchorMin.x > right.x)   //if greater, find new midpoint between two switches
                {
                    right = TransformPos(rt);
                }
            }
            else
                break;
        }

        //Start cast at pivot point
        hits = Physics2D.RaycastAll(gameObject.transform.position, -Vector2.right); //hit left
        // Mirrors the rightward walk, moving left only to switches whose anchorMin.x is below the
        // current left midpoint.
        for (int i = 1; i < hits.Length; i++)
        {
            GameObject curr = hits[i].collider.gameObject;
            if (curr.tag == "Switch")
            {
                curr.GetComponent<Switch>().ChangeState();
                RectTransform rt = curr.GetComponent<RectTransform>();
                if (rt.anchorMin.x < left.x)   //if smaller, find new midpoint between two switches
                {
                    left = TransformPos(rt);
                }

            }
            else
                break;
        }

        //Start cast at pivot point
        hits = Physics2D.RaycastAll(gameObject.transform.position, Vector2.up); //hit up
        // The vertical walks repeat the same logic on y.
        for (int i = 1; i < hits.Length; i++)
        {
            GameObject curr = hits[i].collider.gameObject;
            if (curr.tag == "Switch")
            {
                curr.GetComponent<Switch>().ChangeState();
                RectTransform rt = curr.GetComponent<RectTransform>();
                if (rt.anchorMin.y > up.y)   //if greater, find new midpoint between two switches
                {
                    up = TransformPos(rt);
                }

            }
            else
                break;
        }

        //Start cast at pivot point
        hits = Physics2D.RaycastAll(gameObject.transform.position, -Vector2.up); //hit down
        for (int i = 1; i < hits.Length; i++)
        {
            GameObject curr = hits[i].collider.gameObject;
            if (curr.tag == "Switch")
            {
                curr.GetComponent<Switch>().ChangeState();
                RectTransform rt = curr.GetComponent<RectTransform>();
                if (rt.anchorMin.y < down.y)   //if smaller, find new midpoint between two switches
                {
                    down = TransformPos(rt);
                }

            }
            else
                break;
        }

		// Only levels up to 4 draw lines. If no neighbour was toggled, both lines collapse to this
		// switch's own midpoint.
		if (PuzzleManager.instance.levelNum <= 4) {
			GameObject line = Instantiate (Resources.Load ("Line", typeof(GameObject))) as GameObject;
			line.GetComponent<Line> ().ConfigHorizontal (left, right);
			line = Instantiate (Resources.Load ("Line", typeof(GameObject))) as GameObject;
			line.GetComponent<Line> ().ConfigVertical (down, up);
		}

        // Called once per press, after every toggle.
        PuzzleManager.instance.MoveMade();

    }

    /// <summary>
    /// Neighbours are flipped through this method rather than SwitchPressed, so a toggle never
    /// spreads past one press.
    /// </summary>
    public virtual void ChangeState()
    {
        isOn = !isOn;
        animator.SetBool("isOn",isOn);
    }
    /// <summary>
    /// Returns the centre of the anchor box in the parent's normalized space; for example, anchors
    /// (0.2,0.4) to (0.4,0.6) give (0.3,0.5).
    /// </summary>
    private Vector2 TransformPos(RectTransform t){
        Vector2 min = t.anchorMin;
        Vector2 max = t.anchorMax;

        return new Vector2((min.x + max.x) / 2f, (min.y + max.y) / 2f);
    }
}
