/*
 * Turns a quick horizontal drag, starting right of and below the left arrow button, into a left or
 * right button press on the customization panel; it works only while PanelActive is set.
 */
using UnityEngine;

public class SwipeDetect : MonoBehaviour {

    [SerializeField]
    float minSwipeDistance = 75;
    float startTime;
    [SerializeField]
    float maxSwipeTime = 1;
    [SerializeField]
    float maxSwipeDistY = 30;

    bool cancelSwipe = false;

    Vector3 startPos;

    Vector3 anchorPosition;

    public bool PanelActive = false;

    [SerializeField]
    Panel panel;

    // Use this for initialization
    void Start () {

        // The anchor is the screen position of the sibling Button_ArrowLeft, taken once at start.
        Transform leftArrow = transform.parent.FindChild("Button_ArrowLeft");
        anchorPosition = UICamera.mainCamera.WorldToScreenPoint(new Vector3(leftArrow.position.x, leftArrow.position.y, 0));
    }
	
	// Update is called once per frame
	void Update () {

        if(!PanelActive)
        {
            return;
        }

        // A press records where and when the swipe began and clears any earlier cancellation.
        if (InputController.JumpButtonDown(true))
        {
            startPos = Input.mousePosition;
            startTime = Time.time;
            cancelSwipe = false;
        }
        else if (InputController.JumpButtonUp(true))
        {

            if (cancelSwipe)
            {
                return;
            }

            float swipeTime = Time.time - startTime;
            float swipeDistX = (Mathf.Abs(Input.mousePosition.x - startPos.x));
            float swipeDistY = (Mathf.Abs(Input.mousePosition.y - startPos.y));

            // Releases that started outside the region or took longer than maxSwipeTime are
            // ignored.
            if (startPos.x > anchorPosition.x && startPos.y < anchorPosition.y && swipeTime <= maxSwipeTime)
            {

                // A swipe needs more than minSwipeDistance sideways and less than maxSwipeDistY
                // vertically; a drag to the right calls Button_Left. With the field defaults, a
                // drag from (400,100) to (300,110) moves 100 sideways, over 75, and 10 vertically,
                // under 30, and because it moves left it calls Button_Right.
                if (swipeDistX > minSwipeDistance && swipeDistY < maxSwipeDistY)
                {
                    if (Input.mousePosition.x - startPos.x > 0)
                    {
                        panel.GetComponent<Panel_Customization>().Button_Left();
                    }
                }
                if (swipeDistX > minSwipeDistance && swipeDistY < maxSwipeDistY)
                {
                    if ((Input.mousePosition.x - startPos.x) < 0)
                    {                        
                        panel.GetComponent<Panel_Customization>().Button_Right();
                    }
                }
            }
            else
            {
                return;
            }
        }
	}

    /// <summary>
    /// Drops the current swipe and stops detection until PanelActive is set again.
    /// </summary>
    public void CancelSwipe()
    {
        cancelSwipe = true;
        PanelActive = false;
    }
}
