/*
 * Drives the title screen's loading overlay. SetLoading covers the screen with an opaque black
 * image. EndLoading takes a result code and then either clears or dims the image and shows a
 * panel, or starts a scene change through Fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class NowLoading_Title : MonoBehaviour {

    //通知コーナーのロード画面（イベント通知あるので

    public Title Title;
    public Image fade;
    public Fade Fade;

    bool Loading;
    public Text User_ID;
    public GameObject Welcome;
    public GameObject NETWORK_ERROR;
    int New;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetLoading()
    {

        fade.gameObject.SetActive(true);

        fade.color = new Color(0, 0, 0, 1);


        Loading = true;
    }


    public void EndLoading(int mode)
    {

        // Codes other than 1, 2, 3 and 500 change nothing, so the overlay stays opaque.
        switch (mode) {

            case 1://OK


                // New is set by SetData, so SetData has to run before EndLoading(1).
                if (New == 0)
                {
                    fade.color = new Color(0, 0, 0, 0.6f);

                    Title.SetWelcome(true);
                    Welcome.SetActive(true);

                }
                else {
                    fade.color = new Color(0, 0, 0, 0);
                    fade.gameObject.SetActive(false);
                }
                break;

            case 2://メンテ

                GoMaintenance();
                break;

            case 3://バージョンアップ要求

                GoVersionUp();
                break;


            case 500://通信エラー

                fade.color = new Color(0, 0, 0, 0.6f);
                Title.SetWelcome(true);
                NETWORK_ERROR.SetActive(true);

                break;
        }



    }



    void GoMenu()
    {

        Fade.Fade_Start("Menu");


    }

    void GoMaintenance()
    {

        Fade.Fade_Start("Maintenance");

    }

    void GoVersionUp()
    {

        Fade.Fade_Start("VersionUp");

    }

    public void SetData(int id,int n) {

        // D9 pads the id to nine digits, so 1234 shows as User ID:000001234.
        User_ID.text = "User ID:"+id.ToString("D9");
        New = n;

    }

}
