/*
 * Shows the live device camera in a RawImage and saves the current frame as a JPEG. Pausing and
 * restarting the feed only happen when Capture accepts the page change. Update checks once whether
 * the feed is vertically mirrored and remembers the result, so the flip can be applied again
 * whenever the feed is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;

public class Phone_Camera : MonoBehaviour {



    public Capture capture;

    public RawImage View;   //描画先

   

    WebCamTexture phoneCam; //起動中カメラ

    bool CHECKED; //一度だけ行いたい用

    bool REVERSE;

    Texture2D tex;       //撮った画像

    string time = "";


    // Use this for initialization
    void Start()
    {

  

        phoneCam = new WebCamTexture();
        phoneCam.requestedFPS = 30;

        View.texture = phoneCam;

        phoneCam.Play();

    }

    // Update is called once per frame
    void Update()
    {
        if (CHECKED)
        {
            return;
        }


        // The texture reports a tiny placeholder size until the camera is delivering frames, so
        // the mirror flag is only read once width exceeds 16.
        if (phoneCam.width > 16)
        {

            if (phoneCam.videoVerticallyMirrored)
            {
                Vector3 vec = View.GetComponent<RectTransform>().localScale;

                vec.y = -1;

                View.GetComponent<RectTransform>().localScale = vec;

                REVERSE = true;
            }

      
            CHECKED = true;

        }




    }

    public void ToCheck() {

        // The camera only pauses if Capture accepts the move from page 1 to page 2.
        if (capture.SetP1toP2()) {


            phoneCam.Pause();
        }

   


    }

    public void CameraRestart() {


        if (capture.SetP2toP1()) {

            phoneCam.Play();

            SetCameraImage();

        }

    }

    public void CameraRestart_3_1() {


        if (capture.SetP3toP1()) {

            phoneCam.Play();

            SetCameraImage();

        }

    }

    void SetCameraImage()
    {

        View.texture = phoneCam;


        if (REVERSE) {

            SetReverse(true);
        }
    }



    public string ToConfig()
    {

       
        // The frame is copied at the camera's current size into an RGB24 texture, which is
        // destroyed right after encoding.
        tex = new Texture2D(phoneCam.width, phoneCam.height, TextureFormat.RGB24, false);
        tex.SetPixels(phoneCam.GetPixels());
        tex.Apply();

        byte[] bytes = tex.EncodeToJPG();

        Destroy(tex);

       
        // Fourteen digits from year down to second, each part zero-padded.
        time = System.DateTime.Now.Year.ToString("D4") + System.DateTime.Now.Month.ToString("D2") + System.DateTime.Now.Day.ToString("D2") + System.DateTime.Now.Hour.ToString("D2") + System.DateTime.Now.Minute.ToString("D2") + System.DateTime.Now.Second.ToString("D2");


        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + time + "_A.jpg", bytes);


        // Returns the path without the _A.jpg suffix; Photo_Read uses this base name to pair the
        // file with a _B.jpg.
        return Application.persistentDataPath + "/" + time;

    }




 

    public void SetReverse(bool INV) {

        if (INV)
        {

            Vector3 vec = View.GetComponent<RectTransform>().localScale;

            vec.y = -1;

            View.GetComponent<RectTransform>().localScale = vec;

        }
        else {

            Vector3 vec = View.GetComponent<RectTransform>().localScale;

            vec.y = 1;

            View.GetComponent<RectTransform>().localScale = vec;
        }



    }
}
