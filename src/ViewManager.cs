/*
 * Runs the photo list scene. It gates input until the incoming fade ends, starts fades to other
 * scenes and swaps between the list view and the single-image edit view. It also handles a
 * landscape button set whose guide text follows the device orientation. STOP blocks input until
 * fade.GetState() reports false. END latches after a scene change has been started, so later
 * frames and button presses do nothing. OPEN stops the landscape set from opening while the edit
 * view is shown.
 */
using UnityEngine;

public class ViewManager : MonoBehaviour
{
    public Fade fade;                                                   //フェード
    public GameObject Image_Base;                                       //画像編集画面
    public GameObject Photo_Base;                                       //一覧画面
    public GameObject CloseBuuton;                                      //閉じるボタン
    public GameObject Guide_Buck_View;                                  //ガイド背景
    public GameObject Guide_text_View;                                  //テキスト(説明)
    public GameObject Guide_text;                                       //ガイドテキスト
    public GameObject Guide_text_Land;
    public GameObject scrool;                                           //スクロールビュー
    public Input_Check Input_Check;                                     //スクロール制御用
    public Pick_Image Pick_Image;
    public GameObject DELETE;

    public GameObject PortSet;
    public GameObject LandSet;
    public GameObject Button_Land;

    /// <summary>
    /// Starts true, so no button works until the first fade has finished.
    /// </summary>
    bool STOP = true;                                                   //フェード中は操作を無効(スクロールバグ修正追加)
    bool END = false;                                                   //戻るボタンの連打防止
    bool OPEN = false;                                                  //画像編集画面を開いたときにスクロールも制御

    /// <summary>
    /// Records which guide text is showing, so each orientation change swaps the texts only once
    /// instead of every frame.
    /// </summary>
    bool LAND;                                                          //横制御
    /// <summary>
    /// Set only between Land_Open and Land_Close; device orientation is ignored outside that
    /// window.
    /// </summary>
    bool LAND_L;

    public GameObject landImage;

    RectTransform rt;
    // Start is called before the first frame update
    void Start()
    {
        rt = landImage.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (END)
            return;                                                     //処理中はすべて無効

        if (STOP)                                                       //フェード終了まで待機
        {
            if (!fade.GetState())
            {
                STOP = false;
            }
            return;
        }

        if(LAND_L)
        {
            // Only LandscapeLeft and Portrait trigger a swap; other orientations such as
            // LandscapeRight or face-up leave the current guide in place.
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && !LAND)
            {
                LAND = true;
                Guide_text.SetActive(false);                            //右を向いたらポート用非表示
                Guide_text_Land.SetActive(true);
            }
            if (Input.deviceOrientation == DeviceOrientation.Portrait && LAND)
            {
                LAND = false;
                Guide_text.SetActive(true);                             //縦に戻したらポート用アクティブ
                Guide_text_Land.SetActive(false);

            }
        }

    }

    //メニューへ移動
    public void GoMenu()
    {
        if (STOP||END)
            return;                                                     //処理中は無効
        // END is set right after the fade starts, so a second press during the transition returns
        // at the check above.
        fade.Fade_Start("Menu");                                        //フェードスタート
        END = true;
    }

    //ページ移動(各写真を開いて更新)
    public void ReLoad()
    {
        if (STOP || END)
            return;                                                     //処理中は無効
        fade.Fade_Start("Photo_View");                                  //フェードスタート
        END = true;
    }

    //ビュー選択
    public void PickOpen()
    {
        Photo_Base.SetActive(false);
        Image_Base.SetActive(true);
        CloseBuuton.SetActive(true);
        Guide_Buck_View.SetActive(true);
        Guide_text_View.SetActive(true);
        DELETE.SetActive(true);
        scrool.SetActive(false);
        Button_Land.SetActive(false);
        // Vertical scrolling is disabled while a single image is open and restored by PickClose.
        Input_Check.SetVertical(false);                                 //操作禁止
        OPEN = true;
    }

    //選択終了
    public void PickClose()
    {
        Photo_Base.SetActive(true);
        Image_Base.SetActive(false);
        CloseBuuton.SetActive(false);
        Guide_Buck_View.SetActive(false);
        Guide_text_View.SetActive(false);
        DELETE.SetActive(false);
        scrool.SetActive(true);
        Button_Land.SetActive(true);
        Input_Check.SetVertical(true);                                  //許可
        // Clears the pending selection in Pick_Image, so the next PickOpen starts from a clean
        // state.
        Pick_Image.ClearSTANBY();
        OPEN = false;
    }

    public void Land_Open()
    {
        // The landscape set cannot open over the edit view.
        if (OPEN)
            return;
        PortSet.SetActive(false);                                       //非アクティブ
        LandSet.SetActive(true);
        scrool.SetActive(false);
        Input_Check.SetLandscape(true);                                 //解禁
        LAND_L = true;
        Debug.Log("開");

    }


    public void Land_Close()
    {
        PortSet.SetActive(true);                                        //アクティブ
        LandSet.SetActive(false);
        // The scroll view comes back only when Input_Check reports more than two entries; with two
        // or fewer it stays hidden.
        if (Input_Check.GetDataNum() > 2)
        {
            scrool.SetActive(true);
        }
        Input_Check.SetLandscape(false);                                //封印
        // The portrait guide is restored here, and LAND with it, so a reopen in landscape swaps again.
        Guide_text.SetActive(true);
        Guide_text_Land.SetActive(false);
        LAND = false;
        LAND_L = false;
        Debug.Log("閉");
    }

}
