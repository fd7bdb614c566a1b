/*
 * Lets the user pick one of eight named points and nudge its Drug_2D handle by 5 per step with
 * arrow buttons. The selected point's image is tinted green and its name is shown. Holding a
 * button repeats the nudge after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Point_Mover : MonoBehaviour {
    private const int POINT_NUM = 8;


    public Image[] images;

    public Drug_2D[] drug_2Ds;




    public Text Point_Name; //操作の現在地表示テキスト

    public Text Mode;    //モードテキスト





    int num;


    /// <summary>
    /// Display names indexed by num, in the same order as images and drug_2Ds.
    /// </summary>
    private string[] Names = { "TN", "SN", "TUL", "STO", "TLL", "Vmi", "SB", "TC" };


    bool L_DOWN;
    bool R_DOWN;
    bool U_DOWN;
    bool D_DOWN;

    float count;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (L_DOWN || R_DOWN || U_DOWN || D_DOWN) {

            count += Time.deltaTime;
        }

        // After a 1 s hold, taking 0.1 off the count means the next repeat fires once another 0.1
        // s has built up, at most once per frame.
        if (count > 1f) {


            count -= 0.1f;

            if (L_DOWN) {

                To_Left();
            }

            if (R_DOWN) {

                To_Right();
            }

            if (U_DOWN) {

                To_Up();
            }

            if (D_DOWN) {


                To_Down();
            }


        }
        
    }


    public void Next() {

        images[num].color = new Color(1, 1, 1, 1);

        num++;

        // Wraps around, so Next from point 7 goes to 0.
        if (num == POINT_NUM) {

            num = 0;

        }

        Point_Name.text = Names[num];

        images[num].color = new Color(0, 1, 0, 1);


    }


    public void Prev() {

        images[num].color = new Color(1, 1, 1, 1);

        num--;

        // Wraps around, so Prev from point 0 goes to 7.
        if (num == -1)
        {

            num = POINT_NUM-1;

        }

        Point_Name.text = Names[num];

        images[num].color = new Color(0, 1, 0, 1);
    }


    public void To_Up() {

        drug_2Ds[num].MOVE_Y(5);
        
    }


    public void To_Down() {

        drug_2Ds[num].MOVE_Y(-5);

    }

    public void To_Right()
    {

        drug_2Ds[num].MOVE_X(5);

    }

    public void To_Left()
    {

        drug_2Ds[num].MOVE_X(-5);

    }

    public void Down_L() {

        L_DOWN = true;
        // Resetting the count makes each new press wait the full second before repeating; release
        // only clears the flag.
        count = 0;
    }

    public void Down_R()
    {

        R_DOWN = true;
        count = 0;
    }

    public void Down_U()
    {

        U_DOWN = true;
        count = 0;
    }

    public void Down_D()
    {

        D_DOWN = true;
        count = 0;
    }

    public void Up_L()
    {

        L_DOWN = false;
    }

    public void Up_R()
    {

        R_DOWN = false;
    }

    public void Up_U()
    {

        U_DOWN = false;
    }

    public void Up_D()
    {

        D_DOWN = false;
    }




}
