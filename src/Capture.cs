/*
 * Drives a six-page photo flow: take a photo, pick a frame, fit the eight wire-frame handles,
 * preview the textured mesh, then save a screenshot and return to the menu. A page change is
 * refused while any Active_P flag is set, and each change sets the flags of the two pages it
 * swaps, which ClearActive must reset before another change runs. STOP holds input until the
 * fade-in ends, and END blocks it once a fade-out has begun. Photoname, set on leaving page 1,
 * ties together the loaded _A.jpg photo, its deletion and the saved _B.jpg.
 */
using UnityEngine;
using UnityEngine.UI;

public class Capture : MonoBehaviour
{
    public Fade fade;

    public Text Guide_text;

    public Text Guide_mes;

    public UIPage Page_1;
    public UIPage Page_2;
    public UIPage Page_3;
    public UIPage Page_4;
    public UIPage Page_5;
    public UIPage Page_6;

    public GameObject Camera_View;

    public GameObject Target_Mesh;

    public GameObject Bit_Base;

    public Mesh_Maker Mesh_Maker;

    public TextData textData;

    public Button_Base Button_Base;

    public Phone_Camera Phone_Camera;

    public Use_Frame_Data Use_Frame_Data;

    public RenderTexture rt;
    public Camera MainCamera;

    public Camera PhotoCamera;
    public AspectKeeper AspectKeeper_main;
    public AspectKeeper AspectKeeper;

    public Material Photo_mat;

    public Mesh_Maker_Base Mesh_Maker_Base;

    public Point_Mover_3D Point_Mover_3D;

    public Material test_mat;

    public RawImage CameraImage;

    public Texture texture;

    bool STOP = true;

    bool END;

    string Photoname;

    int Use_Frame = 1;

    public GameObject[] Wire_Frames;

    /// <summary>
    /// One busy flag per page at index 0 to 5; ClearActive takes the page number 1 to 6.
    /// </summary>
    bool[] Active_P = new bool[6];

    bool PC;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (END) return;

        if (STOP)
        {
            if (!fade.GetState())
            {
                STOP = false;
            }

            return;
        }
    }

    public bool SetP1toP2()
    {
        // Only this transition also checks STOP and END, so no photo is taken during the fade-in
        // or after leaving; the bool result tells the caller whether the page changed.
        if (Check_Active() || STOP || END) return false;

        //写真を生成して設定する処理
        //planeのテクスチャにそれを指定するだけ
        if (!PC)
        {
            // ToConfig returns the base path of the new photo, and the loader appends _A.jpg to
            // it.
            Photoname = Phone_Camera.ToConfig();

            SetPhoto(Photoname);
        }

        Page_1.Set_OUT();
        Page_2.Set_IN();

        Active_P[0] = true;
        Active_P[1] = true;

        Guide_text.text = textData.GetTop(1);
        Guide_mes.text = textData.Getmes(1);

        return true;
    }

    public bool SetP2toP1()
    {
        if (Check_Active()) return false;

        Page_2.Set_OUT();
        Page_1.Set_IN();

        Active_P[0] = true;
        Active_P[1] = true;

        Guide_text.text = textData.GetTop(0);
        Guide_mes.text = textData.Getmes(0);

        // Going back to page 1 deletes the photo file, so the next pass through SetP1toP2 starts
        // from a new one.
        Clear_A();

        return true;
    }

    public void SetP2toP3()
    {
        if (Check_Active()) return;

        Page_2.Set_OUT();
        Page_3.Set_IN();

        Active_P[1] = true;
        Active_P[2] = true;
        
        Guide_text.text = textData.GetTop(2);
        Guide_mes.text = textData.Getmes(2);

        Button_Base.ViewSlider(true);
    }

    public bool SetP3toP1()
    {
        if (Check_Active()) return false;

        Page_3.Set_OUT();
        Page_1.Set_IN();

        Active_P[0] = true;
        Active_P[2] = true;

        Guide_text.text = textData.GetTop(0);
        Guide_mes.text = textData.Getmes(0);

        Button_Base.ViewSlider(false);

        Clear_A();

        return true;
    }

    public void SetP3toP4()
    {
        if (Check_Active()) return;

        Use_Frame_Data.Set_Data();

        Page_3.Set_OUT();
        Page_4.Set_IN();

        Active_P[2] = true;
        Active_P[3] = true;

        Guide_text.text = textData.GetTop(3);
        Guide_mes.text = textData.Getmes(3);

        Button_Base.ViewSlider(false);
    }

    public void SetP4toP3()
    {
        if (Check_Active()) return;

        Page_4.Set_OUT();
        Page_3.Set_IN();

        Active_P[3] = true;
        Active_P[2] = true;

        Guide_text.text = textData.GetTop(2);
        Guide_mes.text = textData.Getmes(2);

        Button_Base.ViewSlider(true);
    }

    public void SetP4toP5()
    {
        if (Check_Active()) return;

        Vector3[] p = new Vector3[8];

        for (int i = 0; i < 8; i++)
        {
            // Reads the handles' local positions, so Wire_Frames needs at least eight entries,
            // each with a RectTransform.
            p[i] = Wire_Frames[i].GetComponent<RectTransform>().localPosition;
        }

        Material mat = null;

        //写真を生成して設定する処理
        //planeのテクスチャにそれを指定するだけ
        if (!PC)
        {
            // Make_Material returns the shared Photo_mat itself, so Mesh_Maker and Mesh_Maker_Base
            // below end up with the same material instance.
            mat = Make_Material(Photoname);

            Mesh_Maker.Set_Material(mat);
        }
        else
        {
            Mesh_Maker.Set_Material(test_mat);
        }

        Mesh_Maker.Set_PinPoints(p);

        if (!PC)
        {
            Mesh_Maker_Base.Set_Material(mat);
        }
        else
        {
            Mesh_Maker_Base.Set_Material(test_mat);
        }

        Mesh_Maker.MeshUpdate();
        Mesh_Maker_Base.MeshUpdate();

        Camera_View.SetActive(false);
        Target_Mesh.SetActive(true);

        Point_Mover_3D.Reset_pos();

        Page_4.Set_OUT();
        Page_5.Set_IN();

        Active_P[3] = true;
        Active_P[4] = true;

        Guide_text.text = textData.GetTop(4);
        Guide_mes.text = textData.Getmes(4);
    }

    public void SetP5toP3()
    {
        if (Check_Active()) return;

        Camera_View.SetActive(true);
        Target_Mesh.SetActive(false);

        // Returning to page 3 restores the camera view, hides the mesh and calls bit_break before
        // the handles can be edited again.
        Mesh_Maker.bit_break();

        Page_5.Set_OUT();
        Page_3.Set_IN();

        Active_P[4] = true;
        Active_P[2] = true;

        Guide_text.text = textData.GetTop(2);
        Guide_mes.text = textData.Getmes(2);
    }

    public void SetP5toP6()
    {
        if (Check_Active()) return;

        Bit_Base.SetActive(false);

        Page_5.Set_OUT();
        Page_6.Set_IN();

        Active_P[4] = true;
        Active_P[5] = true;

        Guide_text.text = textData.GetTop(5);
        Guide_mes.text = textData.Getmes(5);
    }

    public void SetP6toP5()
    {
        if (Check_Active()) return;

        Bit_Base.SetActive(true);

        Page_6.Set_OUT();
        Page_5.Set_IN();

        Active_P[4] = true;
        Active_P[5] = true;

        Guide_text.text = textData.GetTop(4);
        Guide_mes.text = textData.Getmes(4);
    }


    bool Check_Active()
    {
        // True if any of the six flags is still set.
        return (Active_P[0] || Active_P[1] || Active_P[2] || Active_P[3] || Active_P[4] || Active_P[5]);
    }

    public void ClearActive(int num)
    {
        // num is 1-based: ClearActive(1) clears Active_P[0], and values outside 1 to 6 throw.
        Active_P[num - 1] = false;
    }

    public void Set_Use_Frame(int n)
    {
        Use_Frame = n;
    }

    Material Make_Material(string path)
    {
        // Polls the WWW request in a loop until it finishes, so the call returns only once the
        // file is loaded; the texture is written into Photo_mat, and that same material is
        // returned.
        WWW www1 = new WWW("file://" + path + "_A.jpg");

        while (true)
        {

            if (www1.isDone) break;
        }
        Texture texture = www1.texture;


        Photo_mat.SetTexture("_MainTex", texture);
        return Photo_mat;
    }

    public void BackMenu()
    {
        // Leaves without saving; END is set right after the fade starts, so repeated calls do
        // nothing.
        if (STOP || END) return;

        fade.Fade_Start("Menu");
        END = true;
    }

    public void GoMenu()
    {
        if (STOP || END) return;

        Save_Photo();

        fade.Fade_Start("Menu");
        END = true;
    }

    void SetPhoto(string path)
    {
        WWW www1 = new WWW("file://" + path + "_A.jpg");

        while (true)
        {

            if (www1.isDone) break;
        }

        CameraImage.texture = www1.texture;

        Phone_Camera.SetReverse(false);
    }

    public void Save_Photo()
    {
        // Captures a band of the screen through PhotoCamera and writes it as a JPEG next to the
        // photo. On a 1080x1920 screen, whose ratio equals 9/16, the band is 1080x1240; on
        // 1440x1920 it is 1080x1238, centred.
        int block_w = Screen.width;

        float window_r = (float)Screen.width / Screen.height;

        float de_t = 9f / 16f;

        int block_H = 1240;

        // 写真のサイズ
        // 取り敢えず1920のシステム

        if (window_r > de_t)
        {
            //横に長い
            block_H = (int)(Screen.height * 0.645f);

            block_w = (int)(Screen.height * de_t);
        }
        else
        {
            // Tall screens keep the fixed height of 1240 unless they are shorter than 1920 pixels,
            // in which case the band is 64.5% of the height.
            if (Screen.height < 1920)
            {
                block_H = (int)(Screen.height * 0.645f);
            }
        }

        Texture2D tmp = new Texture2D(block_w, block_H, TextureFormat.RGB24, false);

        //通常カメラ削除&スクショ用カメラ有効化
        MainCamera.enabled = false;
        PhotoCamera.enabled = true;

        // The photo camera's viewport is refitted after the camera is enabled and before Render,
        // so the capture uses the current screen size.
        AspectKeeper.Apply();

        //キャプチャ
        PhotoCamera.Render();

        int harf_screen_h = Screen.height / 2;

        if (window_r > de_t)
        {
            // Worked example at 1440x1920: x = (1440 - 1080) / 2 = 180 and y = 960 - 619 = 341, so
            // the band is centred on both axes.
            tmp.ReadPixels(new Rect((Screen.width - block_w) / 2, harf_screen_h - (block_H / 2), block_w, block_H), 0, 0);
        }
        else
        {
            tmp.ReadPixels(new Rect(0, harf_screen_h - (block_H / 2), block_w, block_H), 0, 0);
        }

        // Textureとして適用
        tmp.Apply();

        var bytes = tmp.EncodeToJPG();

        Destroy(tmp);

        //無効化&通常カメラ有効化
        PhotoCamera.enabled = false;
        MainCamera.enabled = true;

        // Written to Photoname with _B.jpg appended; the _A.jpg photo is left in place here.
        System.IO.File.WriteAllBytes(Photoname + "_B.jpg", bytes);
    }

    void Clear_A()
    {
        System.IO.File.Delete(Photoname + "_A.jpg");
    }
}
