/*
 * Builds the saved-photo list. Each *_A.jpg in the persistent data folder that has a matching
 * _B.jpg becomes two View_Block entries: one in a portrait column and one, rotated, in a landscape
 * row. An _A file with no partner is deleted. Only four entries at a time are given a file name.
 * Set_Next and Set_Prev slide that window by one, calling Trash_Texture on the entry that leaves
 * it and Set_filename on the one that enters.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class Photo_Read : MonoBehaviour {



    List<GameObject> objs = new List<GameObject>();
    List<GameObject> objs2 = new List<GameObject>();

    List<string> Names = new List<string>();

    private const int START_OFFSET_Y = 590;
    private const int START_OFFSET_X = 0;
    private const int ADD_OFFSET_Y = 720;     //  [px]
    private const int ADD_OFFSET_X = 1080;     //  [px]

    private const float SIZE_INSTANCE = 0.85f;     //縦表示用のサイズ
    private const float SIZE_INSTANCE_LAND = 1.1f;     //横表示用のサイズ


    float offset_y = START_OFFSET_Y;
    float offset_x; 

    public GameObject Block;
    public GameObject canvas;
    public GameObject canvas_Land;
    public GameObject Image_Base;//絵柄本体
    public GameObject LandImage_Base; //絵柄本体（横表示用）

    public GameObject Button_Land;     //回転ボタン（なければ押せない）
    public GameObject NoData;         //内容なし表示

    public ViewManager viewManager;

    public Input_Check Input_Check;


    int data_num;
    /// <summary>
    /// Index of the first entry in the four-entry window; it runs from 0 to offset_lim.
    /// </summary>
    int offset;  //表示上のfor文のオフセット

    int offset_lim;     //表示上のオフセットの上限


    // Use this for initialization
    void Start()
    {

        string[] files = Directory.GetFiles(Application.persistentDataPath, "*_A.jpg");

        data_num = files.Length;

        for (int i = 0; i < files.Length; i++)
        {

            // The base name is the path without its "_A.jpg"; the folder's path may itself hold '_'.
            string baseName = files[i].Remove(files[i].LastIndexOf('_'));

            GameObject obj = Instantiate(Block, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));

            obj.transform.parent = canvas.transform;
            Vector3 pos = new Vector3(-20, offset_y, 0);

            obj.GetComponent<RectTransform>().localPosition = pos;
            obj.GetComponent<RectTransform>().localScale = new Vector3(SIZE_INSTANCE, SIZE_INSTANCE, SIZE_INSTANCE);

            // An _A file without its _B partner is deleted and skipped; the offsets are not
            // advanced, so the next photo takes its slot.
            if (!File.Exists(baseName + "_B.jpg"))
            {


                File.Delete(baseName + "_A.jpg");

                Destroy(obj);

                data_num--;

                continue;

            }

            obj.GetComponent<View_Block>().SetImage_Base(Image_Base, LandImage_Base);
            obj.GetComponent<View_Block>().SetManager(viewManager);

            // objs, objs2 and Names are appended together, so one index refers to the same photo
            // in all three lists.
            objs.Add(obj);


            GameObject obj2 = Instantiate(Block, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, -90));

            obj2.transform.parent = canvas_Land.transform;
            pos = new Vector3(offset_x, -100, 0);  //右上に来るやつなので、位置は手動で加算

            obj2.GetComponent<RectTransform>().localPosition = pos;
            obj2.GetComponent<RectTransform>().localScale = new Vector3(SIZE_INSTANCE_LAND, SIZE_INSTANCE_LAND, SIZE_INSTANCE_LAND);
            //  画像はたくさんあるかもなので、こっちもオフセットを足して一列に表示する感じをやる。
            objs2.Add(obj2);

            Names.Add(baseName);

            // Entries step 720 down in portrait and 1080 left in landscape, so the first three sit
            // at y 590, -130, -850 and x 0, -1080, -2160.
            offset_y -= ADD_OFFSET_Y;   

            offset_x -= ADD_OFFSET_X;   
        }


        // View_blockの方にデータは入れたので、必要な数SetFileNameを呼んであげる

        Input_Check.SetLimit(data_num);
        Input_Check.SetLimit_Land(data_num);

        // With four or fewer photos offset_lim stays 0 and the window cannot move.
        if (data_num > 4)
        {

            offset_lim = data_num - 4;
        }



        // Only the first four entries are given their file name at start.
        for (int i = 0; i < data_num; i++)
        {

            if (i == 4)    //キャンバス高さ上そこまでしか表示しない
            {

                break;
            }

            objs[i].GetComponent<View_Block>().Set_filename(Names[i]); //本来のガメニサイズ
            objs2[i].GetComponent<View_Block>().Set_filename(Names[i]); //回転したガメニなので、サイズそこそこ大きめに。
        }


        //みれるファイルが無いなら空メッセージオブジェクトを表示して、回転ボタンを押せないように。
        if (data_num == 0) {

            Button_Land.SetActive(false);

            NoData.SetActive(true);

        }

    }


    // Update is called once per frame
    void Update()
    {

    }


    public bool Set_Next()
    {

        // Example with 6 photos: offset_lim is 2. Going 0→1 trashes entry 0 and loads entry 4,
        // going 1→2 trashes 1 and loads 5, and a third call returns false.
        if (offset == offset_lim)
        {

            return false;

        }

        offset++;

        //      offset-1 と offset+3はずらした時に見えなくなる画像がある要素を指定

        objs[offset - 1].GetComponent<View_Block>().Trash_Texture();
        objs[offset + 3].GetComponent<View_Block>().Set_filename(Names[offset + 3]);

        objs2[offset - 1].GetComponent<View_Block>().Trash_Texture();
        objs2[offset + 3].GetComponent<View_Block>().Set_filename(Names[offset + 3]);

        return true;
    }

    public bool Set_Prev()
    {


        if (offset == 0)
        {

            return false;

        }

        // After the decrement, offset+4 is the entry leaving the window and offset is the one
        // entering it; for example 2→1 trashes 5 and loads 1.
        offset--;

        // Next と真逆の実装
        objs[offset + 4].GetComponent<View_Block>().Trash_Texture();
        objs[offset].GetComponent<View_Block>().Set_filename(Names[offset]);

        objs2[offset + 4].GetComponent<View_Block>().Trash_Texture();
        objs2[offset].GetComponent<View_Block>().Set_filename(Names[offset]);

        return true;
    }



}
