/*
 * Scrolls a row of buttons sideways with a swipe, keeping the offset between 0 and -limit and
 * easing Button_Base toward it. During a swipe the target is the swipe distance plus the stored
 * offset_H. On release the swipe distance is reserved and added to offset_H once the swipe stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wire_Frame_Changer : MonoBehaviour
{
    public View_Swipe view_Swipe;
    public RectTransform Button_Base;                               //基準
    public int patern_num;                                          //パターン数
    Touch touch;

    float targetMove_H;                                             //目標移動位置
    float nowMove_H;                                                //現在の位置
    float offset_H;                                                 //移動差用の固定位置値

    float limit;

    float reserveOffset_H;
    bool reserve_H;
    

    // Start is called before the first frame update
    void Start()
    {
        if(patern_num<5)
        {
            limit = 0.0f;
        }
        else
        {
            // With fewer than five patterns there is no scrolling; otherwise, for example, 7
            // patterns give (7 - 5) * 250 + 200 = 700.
            limit = (patern_num - 5) * 250 + 200;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //現在スワイプ中か？
        if (view_Swipe.GetNowSwipe() == View_Swipe.SwipeDirection.LEFT || view_Swipe.GetNowSwipe() == View_Swipe.SwipeDirection.RIGHT)
        {
            //画面内の移動量をスワイプ量に合わせる
            targetMove_H = view_Swipe.GetSwipeRangeVec().x + offset_H;
        }
        //スワイプ量を固定化
        else
        {
                // The reserved distance is added only after the swipe no longer reports LEFT or
                // RIGHT, so it is never counted twice while the target still uses the old offset.
                if (reserve_H)
            {
                offset_H += reserveOffset_H;
                reserve_H = false;
            }

        }
        // Resetting offset_H along with the target makes the next swipe start from the bound
        // rather than from beyond it.
        if (targetMove_H > 0.0f)
        {
            targetMove_H = 0.0f;
            offset_H = 0.0f;
        }

        if (targetMove_H < -limit)
        {
            targetMove_H = -limit;
            offset_H = -limit;
        }

        //-----スワイプ終了で画面内の値リセット------------------------
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonUp(0))
            {
                reserveOffset_H = view_Swipe.GetSwipeRangeVec().x;
                reserve_H = true;
            }

        }
        else
        {
            if (Input.touchCount > 0)
            {
                touch = Input.touches[0];

                // タッチが離れた瞬間
                if (touch.phase == TouchPhase.Ended)
                {
                    reserveOffset_H = view_Swipe.GetSwipeRangeVec().x;
                    reserve_H = true;

                }

            }

        }

        if (!Application.isEditor && Input.touchCount > 0)
        {
            touch = Input.touches[0];
        }

        //目標位置に移動させる
        if (nowMove_H != targetMove_H)
        {
            float tmp = targetMove_H - nowMove_H;
            // Moves 10% of the remaining gap each frame; for example, a gap of 100 becomes 90,
            // then 81.
            nowMove_H += tmp * 0.1f;//疑似線形補間
            Vector3 move = new Vector3(nowMove_H, 0.0f, 0.0f);
            Button_Base.localPosition = move;
        }
    }
}
