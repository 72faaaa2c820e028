/*
 * Turns the first touch into at most one swipe direction per press, raising the static Swipe event
 * once the finger has moved far enough from where it landed.
 */
using UnityEngine;

public class MiniGestureRecognizer : MonoBehaviour
{
    private bool swiping = false;
    private bool eventSent = false;

    private Vector2 lastPosition;

    public static event System.Action<SwipeDirection> Swipe;


    Vector2 _firstPressPos;
    Vector2 _secondPressPos;
    Vector2 _currentSwipe;
    Vector2 _firstClickPos;
    Vector2 _secondClickPos;

    public static SwipeDirection SwipeDirection;

    public float MinSwipeLength = 5f;
    public float ReturnForce = 10f;

    void Update()
    {
        if (Input.touchCount == 0)
            return;
       
         Touch touch = Input.touches[0];
        
        switch (touch.phase)
        {
            case TouchPhase.Began:
                // Later deltas are measured from this start point rather than from the previous
                // frame, so slow drags still add up to a swipe.
                lastPosition = touch.position;
                eventSent = false;
                break;

            case TouchPhase.Moved:
            if (!eventSent)
                { 
                    var delta = Input.GetTouch(0).position - lastPosition;

                    float dX = Mathf.Abs(delta.x);
                    float dY = Mathf.Abs(delta.y);

                    // Horizontal wins only when dX exceeds dY by a factor of about 1.43: delta
                    // (10, 6) gives 7 > 6 and a Right swipe, while (10, 8) falls through and,
                    // because 8 > 5, becomes Up.
                    if (dX * 0.7f > dY)
                    {
                        if (dX > MinSwipeLength)
                        {
                            if (delta.x > 0)
                                Swipe(SwipeDirection.Right);
                            else
                                Swipe(SwipeDirection.Left);
                            // Blocks further events for this touch until the next Began resets the
                            // flag.
                            eventSent = true;
                        }
                    }
                    else { 
                        if (dY > MinSwipeLength)
                        {
                            if (delta.y > 0)
                                Swipe(SwipeDirection.Up);
                            else
                                Swipe(SwipeDirection.Down);
                            eventSent = true;
                        }
                    }
                }
                break;
        }

    }
}
