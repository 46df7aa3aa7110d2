/*
 * Turns a horizontally dragged panel into pages one screen width apart, with page n at xZero − n ×
 * screenWidth. While dragging, OnDrag moves the panel with the pointer inside bounds, and
 * FixedUpdate tracks a smoothed dragSpeed from the change in position. OnEndDrag picks the page to
 * settle on and stores its x in xFixed. FixedUpdate then moves the panel toward xFixed at a
 * constant speed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlidingPanel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler 
{
    
    /// <summary>
    /// Pixels per second, set in Start as screenWidth × returnSpeedK; 1080 × 2 = 2160, so a full
    /// page returns in half a second.
    /// </summary>
    private float returnSpeed;
    public float returnSpeedK = 2.0f;
    
    private float xZero;
    private float xFixed;
    private float screenWidth;
    
    public int pages;
    /// <summary>
    /// Rounds the offset from xZero in screen widths: with xZero 540, x −700 and width 1080, (540 +
    /// 700) / 1080 ≈ 1.15 gives page 1.
    /// </summary>
    private int currentPageNumber {
        get { return (int) Mathf.Round((xZero - transform.position.x) / screenWidth); }
    }
    
    public int pageOnStartDragging;
    
    private float xPrevious;
    private float dragSpeed;
    
    public float SPEED_TO_TURN_PAGE = 0.25f;
    
    private float xLocal;
    private bool isDragged;
    
    void Start () {
        screenWidth = Screen.width;
		returnSpeed = screenWidth * returnSpeedK;
        xZero = transform.position.x;
        
        xFixed = xZero;
    }
    
    void FixedUpdate () {
        
        if (!isDragged) {
            
            float change = returnSpeed * Time.deltaTime;
            
            // When the panel is within one step of xFixed, it snaps there rather than overshooting
            // back and forth.
            if (transform.position.x > xFixed + change) {
                transform.position = new Vector3(transform.position.x - change, transform.position.y, transform.position.z);
            }
            
            else if (transform.position.x < xFixed - change) {
                transform.position = new Vector3(transform.position.x + change, transform.position.y, transform.position.z);
            }
            
            else {
                transform.position = new Vector3(xFixed, transform.position.y, transform.position.z);
            }
        } else {
            
            // Calculate drag speed
            float dragSpeedNew = (xPrevious - transform.position.x) / (Time.deltaTime * screenWidth);
            // dragSpeedNew is in screen widths per second and is positive while the panel moves
            // left, toward higher page numbers. When a same-direction reading is slower, dragSpeed
            // drops by at most maxChange per tick: 1.0 followed by 0.3 gives 0.9.
            float maxChange = 0.1f;
            
            // If moving in the same direction, slow down just a little bit
            if (Mathf.Sign(dragSpeedNew) == Mathf.Sign(dragSpeed)) {
                
                // If current speed is greater, change it, because it first time being that speed
                if (Mathf.Abs(dragSpeedNew) >= Mathf.Abs(dragSpeed)) {
                    dragSpeed = dragSpeedNew;
                }
                
                // If changing to larger speed
                else if (dragSpeedNew > dragSpeed + maxChange) {
                    dragSpeed += maxChange;
                }
                
                // If changing to smaller speed
                else if (dragSpeedNew < dragSpeed - maxChange) {
                    dragSpeed -= maxChange;
                }
                
                else {
                    dragSpeed = dragSpeedNew;
                }
            }
            
            // Else take the new speed as is
            else {
                // A reversed direction replaces the speed at once.
                dragSpeed = dragSpeedNew;
            }
            
            // Save position
            xPrevious = transform.position.x;
        }
        
    }
    
    public void OnBeginDrag (PointerEventData eventData) {
        isDragged = true;
        // Keeps the pointer's offset from the panel so the panel doesn't jump under the pointer.
        xLocal = Input.mousePosition.x - transform.position.x;
        // The speed is measured from where the panel is when the drag begins.
        xPrevious = transform.position.x;
        
        pageOnStartDragging = currentPageNumber;
    }
    
    public void OnDrag (PointerEventData eventData) {
        float xTmp = Input.mousePosition.x - xLocal;
        
        // Lets the panel overshoot the first and last pages by a tenth of a screen width.
        float minX = xZero - (pages + 0.1f)*screenWidth;
        float maxX = xZero + (0.1f)*screenWidth;
        
        if (xTmp > maxX) {
            xTmp = maxX;
        }
        
        if (xTmp < minX) {
            xTmp = minX;
        }
        
        transform.position = new Vector3(xTmp, transform.position.y, transform.position.z);
    }
    
    public void OnEndDrag (PointerEventData eventData) {
        isDragged = false;

        int currentPage = currentPageNumber;
        // Speed turns a page only if the position alone didn't: on page 2 a speed of 0.3 reaches
        // page 3.
        if (currentPage == pageOnStartDragging) {
            Debug.Log ("Speed = " + dragSpeed);

            if (dragSpeed >= SPEED_TO_TURN_PAGE) {
                currentPage += 1;
            }
            else if (dragSpeed <= -SPEED_TO_TURN_PAGE) {
                currentPage -= 1;
            }
        }

        // Pages run from 0 to pages inclusive.
        currentPage = Mathf.Clamp(currentPage, 0, pages);

        xFixed = xZero - currentPage * screenWidth;
        // Clears the speed so the next drag starts from zero.
        dragSpeed = 0;
    }
}
