/*
 * Sets the required Outline to black, offset by scaleFactor times screen height: 0.01 × 1080 gives
 * 10.8 pixels.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Outline))]
public class ScaleOutline : MonoBehaviour {

    public float scaleFactor = 0.01f;

    void Start ()
    {
        float shift = scaleFactor * Screen.height;

        GetComponent<Outline>().effectColor = new Color(0,0,0);
        GetComponent<Outline>().effectDistance = new Vector2(shift, shift);
    }
}
