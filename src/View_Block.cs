/*
 * Represents one entry in the photo list. It loads a before and after JPEG pair from a base path,
 * shows the capture time taken from the file name and passes the path to both the portrait and
 * landscape editors when opened. SetImage_Base and SetManager must be called before PickOpen,
 * because those references start unset. Trash_Texture releases the two textures kept from the last
 * load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class View_Block : MonoBehaviour
{
    /// <summary>
    /// The base path without suffix; "_A.jpg" and "_B.jpg" are appended to it for the two images.
    /// </summary>
    string filename;                                                    //ファイル名(グローバル)
    public Text Date;                                                   //日付
    public Photo_View Befor;                                            //ビュー(Before)
    public Photo_View After;                                            //ビュー(After)
    GameObject Image_Base;                                              //画像編集ベース用
    GameObject Land_Image_Base;                                         //横用
    ViewManager viewManager;                                            //ビューマネージャーリンク用

    Texture Beffore_Handle;
    Texture After_handle;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //写真をはめ込み
    public bool Set_filename(string name)
    {
        filename = name;                                                    //名前(ベース)をセット
        // When the after file is missing, the method returns false before loading anything, and
        // the existing textures and date text are left as they were.
        if (!File.Exists(filename + "_B.jpg"))                              //フォルダにafterが無ければ終了
        {
            return false;
        }

        // The empty loop waits until the file has finished loading, so this call blocks the frame
        // until both images are read.
        WWW www = new WWW("file://" + filename + "_A.jpg");                 //Before画像を表示
        do { }
        while (!www.isDone);
        Beffore_Handle = www.texture;
        Befor.Set_Texture(Beffore_Handle);                                  //テクスチャセット
        
        www = new WWW("file://" + filename + "_B.jpg");                     //After画像を表示
        do { }
        while (!www.isDone);
        After_handle = www.texture;
        After.Set_Texture(After_handle);                                    //テクスチャセット

        //日付算出用
        string t_str = Path.GetFileName(filename);                          //元データから切り出し(Date,Time_After.jpgが入っている。
        // The file name must begin with twelve digits laid out as year(4), month(2), day(2),
        // hour(2), minute(2); a shorter name makes Substring throw.
        string str_y = t_str.Substring(0, 4);                               //Year
        string str_m = t_str.Substring(4, 2);                               //Montly
        string str_d = t_str.Substring(6, 2);                               //Day
        string str_h = t_str.Substring(8, 2);                               //Hour
        string str_mi = t_str.Substring(10, 2);                             //Minits
        //日付文字列を代入
        Date.text = "Date:" + str_y + "/" + str_m + "/" + str_d + " " + str_h + ":" + str_mi;
        return true;
    }

    //画像編集待ち画面のはめ込み(ビューマネージャーから受け取る。
    public void SetImage_Base(GameObject obj,GameObject LandObj)
    {
        Image_Base = obj;
        Land_Image_Base = LandObj;                                          //アクティブやいじるやつ
    }

    //編集ページへ行くやつの内容
    public void PickOpen()
    {
        // Both editors receive the same base path, so switching orientation in the edit view shows
        // the same photo.
        Image_Base.GetComponent<Pick_Image>().SetImage(filename);           //画像編集へFilenameを送る
        Land_Image_Base.GetComponent<Pick_Image>().SetImage(filename);      //横用
        viewManager.PickOpen();                                             //ビュー切替
    }

    //マネージャーリンクはめ込み用
    public void SetManager(ViewManager scr)
    {
        viewManager = scr;
    }

    public void Trash_Texture()
    {
        // Destroys the textures loaded by Set_filename; call it before this block is discarded or
        // reloaded, so they are not left alive.
        Destroy(Beffore_Handle);                                            //ゴミ消す
        Destroy(After_handle);                                              //ゴミ消す
    }
}
