/*
 * Shows one saved photo pair, before and after, and deletes it after a two-press confirmation. The
 * first press of Delete_Photo arms the delete and starts a timer in Update. A second press deletes
 * both files only once 0.5 s have passed. ClearSTANBY disarms the delete and destroys the loaded
 * textures.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class Pick_Image : MonoBehaviour {


    public Photo_View Befor;
    public Photo_View After;

    public ViewManager manager;


    public Text messege_Del;


    string File_Name;

    bool STANBY;
    bool DEL_STANBY;
    float count;


    Texture Beffore_Handle;
    Texture After_handle;




    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (STANBY) {

            count += Time.deltaTime;

            if (count > 0.5f && !DEL_STANBY) {

                DEL_STANBY = true;
            
            }

           


        }

    }


    public void SetImage(string name) {

        File_Name = name;

        // Each load spins until the request finishes, so the method returns with both textures
        // set.
        WWW w = new WWW("file://" + name + "_A.jpg");
        while (!w.isDone) ;
        Beffore_Handle = w.texture;
        Befor.Set_Texture(Beffore_Handle);


        w = new WWW("file://" + name + "_B.jpg");
        while (!w.isDone) ;
        After_handle = w.texture;
        After.Set_Texture(After_handle);



    }

    public void Delete_Photo() {

        if (!STANBY)
        {
            STANBY = true;

            messege_Del.text ="この写真を削除する場合は\n再度ボタンを押して下さい";

            return;
        }


        // A second press within 0.5 s of the first does nothing.
        if (DEL_STANBY)
        {

            // File_Name is already the base name, without the _A/_B suffix.
            File.Delete(File_Name + "_A.jpg");
            File.Delete(File_Name + "_B.jpg");

            manager.ReLoad();
        }




    }

    public void ClearSTANBY() {

        STANBY = false;

        DEL_STANBY = false;

        messege_Del.text = "";

        count = 0;

        Destroy(Beffore_Handle);
        Destroy(After_handle);

    }





}
