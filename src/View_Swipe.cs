using UnityEngine;

/// <summary>
/// Reads the pointer every frame and reports the swipe: its direction while it runs, and the
/// movement from the press point. A touch on the phone arrives through the same mouse calls.
/// </summary>
public class View_Swipe : MonoBehaviour
{
    public enum SwipeDirection { NONE, UP, DOWN, LEFT, RIGHT }

    /// <summary>
    /// Movement in pixels below which a press is not yet a swipe.
    /// </summary>
    private const float SWIPE_BORDER = 20.0f;

    Vector2 startPos;                                                   //押した位置
    Vector2 rangeVec;                                                   //押した位置からの移動量
    bool HORIZONTAL;                                                    //決まった軸（横）
    SwipeDirection nowSwipe = SwipeDirection.NONE;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPos = Input.mousePosition;
            rangeVec = Vector2.zero;
            nowSwipe = SwipeDirection.NONE;
        }
        else if (Input.GetMouseButton(0))
        {
            rangeVec = (Vector2)Input.mousePosition - startPos;

            // The axis is chosen once the movement passes the border and holds until release.
            if (nowSwipe == SwipeDirection.NONE)
            {
                if (Mathf.Abs(rangeVec.x) < SWIPE_BORDER && Mathf.Abs(rangeVec.y) < SWIPE_BORDER)
                {
                    return;
                }
                HORIZONTAL = Mathf.Abs(rangeVec.x) > Mathf.Abs(rangeVec.y);
            }

            if (HORIZONTAL)
            {
                nowSwipe = rangeVec.x < 0 ? SwipeDirection.LEFT : SwipeDirection.RIGHT;
            }
            else
            {
                nowSwipe = rangeVec.y < 0 ? SwipeDirection.DOWN : SwipeDirection.UP;
            }
        }
        else
        {
            // rangeVec keeps the last swipe until the next press, so it can be read on release.
            nowSwipe = SwipeDirection.NONE;
        }
    }

    public SwipeDirection GetNowSwipe()
    {
        return nowSwipe;
    }

    public Vector2 GetSwipeRangeVec()
    {
        return rangeVec;
    }
}
