/*
 * Moves an object sideways in counted steps, allowing at most 50 net steps either way from the
 * last Reset, whatever the step size.
 */
using UnityEngine;

public class Drug_3D : MonoBehaviour
{

    bool MODE_P = true; //Potison
    bool MODE_H = true; //Hight

    int offset;

    const int OFFSET_LIMIT = 50;

    // Start is called before the first frame update

    void Start()
    {
        
    }

    void OnMouseDrag()
    {
        Vector3 objectPointInScreen
            = Camera.main.WorldToScreenPoint(this.transform.position);

        Vector3 mousePointInScreen
            = new Vector3(Input.mousePosition.x,
                          Input.mousePosition.y,
                          objectPointInScreen.z);
        Vector3 mousePointInWorld
            = Camera.main.ScreenToWorldPoint(mousePointInScreen);

        // With MODE_P set, MODE_H chooses which axis keeps the object's current value; after
        // SetModeS, neither axis is pinned.
        if (MODE_P)
        {
            if (MODE_H)
            {
                mousePointInWorld.x = this.transform.position.x;
            }
            else
            {
                mousePointInWorld.y = this.transform.position.y;
            }
        }

        mousePointInWorld.z = this.transform.position.z;
    }

    public void SetModeS()
    {
        MODE_P = false;
    }


    public bool MOVE_X(float x)
    {
        // A zero x takes the negative branch and counts as a step down. After 50 positive calls
        // from zero, the 51st returns false without moving, while a negative call is still
        // accepted.
        if(x > 0)
        {
            if(offset < OFFSET_LIMIT)
            {
                offset += 1;
                transform.Translate(new Vector3(x, 0, 0));
                return true;
            }

            return false;
        }
        else
        {
            if(offset > -OFFSET_LIMIT)
            {
                offset -= 1;
                transform.Translate(new Vector3(x, 0, 0));
                return true;
            }

            return false;
        }
    }

    public void Reset()
    {
        // Only the counter is cleared; the object stays where it is.
        offset = 0;
    }
    
}
