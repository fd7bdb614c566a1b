/*
 * Lets a UI element be dragged with the pointer or nudged by MOVE_X and MOVE_Y, keeping its local
 * position inside x -540 to 540 and y -530 to 670.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Drug_2D : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    private Vector2 startPosition;
    private Vector2 mouseStartPosition;

    const int LIMIT_X = 540;
    const int LIMIT_TOP = 670;
    const int LIMIT_BOTTOM = -530;

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The drag is relative: the start positions taken here are the offsets for every OnDrag
        // until the next drag begins.
        startPosition = transform.position; //今の位置
        mouseStartPosition = eventData.position; //今のマウスの位置

    }

    public void OnDrag(PointerEventData eventData)
    {
        // Follows the pointer's movement since OnBeginDrag, inside the same limits as MOVE_X and MOVE_Y.
        transform.position = startPosition + (eventData.position - mouseStartPosition);
        transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, -LIMIT_X, LIMIT_X), Mathf.Clamp(transform.localPosition.y, LIMIT_BOTTOM, LIMIT_TOP), 0);
    }

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }

    public void MOVE_X(float x)
    {
        // Translate moves along the object's own axes, and then x is clamped; from x 530,
        // MOVE_X(20) reaches 550 and is set back to 540.
        transform.Translate(new Vector3(x, 0, 0));

        if(transform.localPosition.x > LIMIT_X)
        {
            transform.localPosition = new Vector3(LIMIT_X, transform.localPosition.y, 0);
        }
        
        if(transform.localPosition.x < -LIMIT_X)
        {
            transform.localPosition = new Vector3(-LIMIT_X, transform.localPosition.y, 0);
        }
    }

    public void MOVE_Y(float y)
    {
        // Works like MOVE_X, but for y; for example, a y below -530 is raised to -530.
        transform.Translate(new Vector3(0, y, 0));

        if (transform.localPosition.y > LIMIT_TOP)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, LIMIT_TOP, 0);
        }

        if (transform.localPosition.y < LIMIT_BOTTOM)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, LIMIT_BOTTOM, 0);
        }
    }
}
