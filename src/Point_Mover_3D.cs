/*
 * Adjusts two handles on a Mesh_Maker mesh with paired left and right buttons and shows the values
 * in two labels. In translation mode a step moves a Drug_3D handle 0.0125 units along x, moves the
 * matching mesh vertex by the same vector and counts 0.125 px. In rotation mode a step calls
 * SetVertex_SPIN with ±1 and counts one degree, within ±30. Button 1 drives handle 0 with vertex
 * 11 (TLL), or vertex 9 (SB). Button 2 drives handle 1 with vertex 13 (TUL), or vertex 14 (SN).
 */
using UnityEngine;
using UnityEngine.UI;

public class Point_Mover_3D : MonoBehaviour
{

    /// <summary>
    /// true selects translation and false selects rotation; SetMode switches between them and
    /// rewrites the labels.
    /// </summary>
    private bool PARA=true;

    public Material red;
    public Material green;


    public Mesh_Maker maker;


    public Text move_data_value1;
    public Text move_data_value2;

    MeshRenderer[] images = new MeshRenderer[4];

    Drug_3D[] drug_Moves = new Drug_3D[4];



    private int S_target = 2; //図形（左上基準0～右回り3）


    /// <summary>
    /// Bound on rot_under and rot_top, which move in steps of 1 and so stay within -30 to 30.
    /// </summary>
    private const float Rot_Limit = 30f;    //回転の限界角度（%1=1℃）


    float rot_under;
    float rot_top;

    private int P_target; //平行移動（左上基準0～右回り3）

    /// <summary>
    /// Translation counters in display px: move_value1 feeds TUL and move_value2 feeds TLL. Zero or
    /// positive values are labelled L, negative ones B.
    /// </summary>
    float move_value1;
    float move_value2;

    float rot_value1;
    float rot_value2;




    bool L_DOWN_1;
    bool R_DOWN_1;
    bool L_DOWN_2;
    bool R_DOWN_2;

    float count;

    bool MOVE;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (L_DOWN_1 || R_DOWN_1 || L_DOWN_2 || R_DOWN_2)
        {

            count += Time.deltaTime;
        }

        if (count > 1f)
        {


            // The first repeat comes after 1 s of holding, then one more each time another 0.1 s
            // builds up.
            count -= 0.1f;

            if (L_DOWN_1)
            {

                Move_Left_1();
            }

            if (R_DOWN_1)
            {

                Move_Right_1();
            }

            if (L_DOWN_2)
            {

                Move_Left_2();
            }

            if (R_DOWN_2)
            {

                Move_Right_2();
            }


        }

    }

    /// <summary>
    /// No is the slot, 0 to 3; the Move_ methods use the Drug_3D in slots 0 and 1.
    /// </summary>
    public void Data_Set(GameObject obj, int No)
    {

        images[No] = obj.GetComponent<MeshRenderer>();
        drug_Moves[No] = obj.GetComponent<Drug_3D>();
    }



    public void SetMode(bool f)
    {


        PARA = f;


        // Both labels are rewritten from the chosen mode's stored values, so each mode keeps its
        // offsets when the user switches back and forth. For example, after eight right steps on
        // button 2, TUL reads 1.00L(px).
        if (PARA)
        {

            if (move_value1 >= 0)
            {
                move_data_value1.text = "TUL：" + Mathf.Abs(move_value1).ToString("f2") + "L(px)";
            }
            else
            {
                move_data_value1.text = "TUL：" + Mathf.Abs(move_value1).ToString("f2") + "B(px)";

            }

            if (move_value2 >= 0)
            {

                move_data_value2.text = "TLL：" + Mathf.Abs(move_value2).ToString("f2") + "L(px)";
            }
            else
            {
                move_data_value2.text = "TLL：" + Mathf.Abs(move_value2).ToString("f2") + "B(px)";

            }

        }
        else
        {


            if (rot_top >= 0)
            {
                // Degrees use plain ToString, so a value of -5 shows as SN：5°B.
                move_data_value1.text = "SN：" + Mathf.Abs(rot_top).ToString() + "°L";
            }
            else
            {
                move_data_value1.text = "SN：" + Mathf.Abs(rot_top).ToString() + "°B";

            }


            if (rot_under >= 0)
            {

                move_data_value2.text = "SB：" + Mathf.Abs(rot_under).ToString() + "°L";
            }
            else
            {
                move_data_value2.text = "SB：" + Mathf.Abs(rot_under).ToString() + "°B";

            }



        }

    }

    public void Move_Right_1()
    {
        if (PARA)
        {


            // MOVE_X reports whether the handle actually moved. The vertex and the counter only
            // change when it did, which keeps them in step with the handle.
            MOVE = drug_Moves[0].MOVE_X(0.0125f);

            if (MOVE)
            {
                maker.SetVertex_PARA(11, new Vector3(0.0125f, 0, 0));

                // Each 0.0125-unit step counts as 0.125 px, so eight steps give 1.00.
                move_value2 += 0.125f;  //1%=0.125px

                if (move_value2 >= 0)
                {
                    move_data_value2.text = "TLL：" + Mathf.Abs(move_value2).ToString("f2") + "L(px)";
                }
                else
                {
                    move_data_value2.text = "TLL：" + Mathf.Abs(move_value2).ToString("f2") + "B(px)";

                }

            }

        }
        else
        {
            // The check comes before the step, so once rot_under reaches -30 no further step
            // happens. Right presses lower rot_under and left presses raise it.
            if (rot_under > -Rot_Limit)
            {

                // Button 1 rotates at vertex 9, while its translation acts on vertex 11.
                maker.SetVertex_SPIN(9, -1);

                rot_under -= 1f;

                if (rot_under >= 0)
                {

                    move_data_value2.text = "SB：" + Mathf.Abs(rot_under).ToString() + "°L";
                }
                else
                {
                    move_data_value2.text = "SB：" + Mathf.Abs(rot_under).ToString() + "°B";

                }

            }


        }



    }


    public void Move_Left_1()
    {

        if (PARA)
        {
            MOVE = drug_Moves[0].MOVE_X(-0.0125f);




            if (MOVE)
            {
                maker.SetVertex_PARA(11, new Vector3(-0.0125f, 0, 0));

                move_value2 -= 0.125f;  //1%=0.125px

                if (move_value2 >= 0)
                {
                    move_data_value2.text = "TLL：" + Mathf.Abs(move_value2).ToString("f2") + "L(px)";
                }
                else
                {
                    move_data_value2.text = "TLL：" + Mathf.Abs(move_value2).ToString("f2") + "B(px)";

                }

            }

        }
        else
        {
            // Mirrors Move_Right_1 with the signs reversed: a +1 spin, with rot_under rising to at
            // most 30.
            if (rot_under < Rot_Limit)
            {
                maker.SetVertex_SPIN(9, 1);

                rot_under += 1f;

                if (rot_under >= 0)
                {

                    move_data_value2.text = "SB：" + Mathf.Abs(rot_under).ToString() + "°L";
                }
                else
                {
                    move_data_value2.text = "SB：" + Mathf.Abs(rot_under).ToString() + "°B";

                }


            }
        }







    }

    public void Move_Right_2()
    {

        if (PARA)
        {
            MOVE = drug_Moves[1].MOVE_X(0.0125f);
            if (MOVE)
            {
                // Button 2 in translation moves handle 1 and vertex 13 and updates the TUL label
                // on the first line.
                maker.SetVertex_PARA(13, new Vector3(0.0125f, 0, 0));

                move_value1 += 0.125f;  //1%=0.125px

                if (move_value1 >= 0)
                {
                    move_data_value1.text = "TUL：" + Mathf.Abs(move_value1).ToString("f2") + "L(px)";
                }
                else
                {
                    move_data_value1.text = "TUL：" + Mathf.Abs(move_value1).ToString("f2") + "B(px)";

                }


            }
        }
        else
        {
            // Rotation on button 2 acts on vertex 14 and rot_top, shown as SN on the first line.
            if (rot_top > -Rot_Limit)
            {
                maker.SetVertex_SPIN(14, -1);

                rot_top -= 1f;


                if (rot_top >= 0)
                {
                    move_data_value1.text = "SN：" + Mathf.Abs(rot_top).ToString() + "°L";
                }
                else
                {
                    move_data_value1.text = "SN：" + Mathf.Abs(rot_top).ToString() + "°B";

                }


            }




        }



    }

    public void Move_Left_2()
    {

        if (PARA)
        {
            MOVE = drug_Moves[1].MOVE_X(-0.0125f);
            if (MOVE)
            {
                maker.SetVertex_PARA(13, new Vector3(-0.0125f, 0, 0));

                move_value1 -= 0.125f;  //1%=0.125px

                if (move_value1 >= 0)
                {
                    move_data_value1.text = "TUL：" + Mathf.Abs(move_value1).ToString("f2") + "L(px)";
                }
                else
                {
                    move_data_value1.text = "TUL：" + Mathf.Abs(move_value1).ToString("f2") + "B(px)";

                }
            }
        }
        else
        {
            // rot_top can rise to 30; a press at 30 is ignored.
            if (rot_top < Rot_Limit)
            {
                maker.SetVertex_SPIN(14, 1);

                rot_top += 1f;

                if (rot_top >= 0)
                {
                    move_data_value1.text = "SN：" + Mathf.Abs(rot_top).ToString() + "°L";
                }
                else
                {
                    move_data_value1.text = "SN：" + Mathf.Abs(rot_top).ToString() + "°B";

                }

            }
        }





    }


    public void Reset_pos()
    {

        // Only the counters and the two labels are reset here; no call is made on maker or
        // drug_Moves.
        move_value1 = 0;
        move_value2 = 0;

        rot_under = 0;
        rot_top = 0;


        // With every value at zero, each label reads 0.00L(px) or 0°L, because zero counts as L.
        if (PARA) {

            if (move_value1 >= 0)
            {
                move_data_value1.text = "TUL：" + Mathf.Abs(move_value1).ToString("f2") + "L(px)";
            }
            else
            {
                move_data_value1.text = "TUL：" + Mathf.Abs(move_value1).ToString("f2") + "B(px)";

            }

            if (move_value2 >= 0)
            {

                move_data_value2.text = "TLL：" + Mathf.Abs(move_value2).ToString("f2") + "L(px)";
            }
            else
            {
                move_data_value2.text = "TLL：" + Mathf.Abs(move_value2).ToString("f2") + "B(px)";

            }

        }
        else {



            if (rot_top >= 0)
            {
                move_data_value1.text = "SN：" + Mathf.Abs(rot_top).ToString() + "°L";
            }
            else
            {
                move_data_value1.text = "SN：" + Mathf.Abs(rot_top).ToString() + "°B";

            }


            if (rot_under >= 0)
            {

                move_data_value2.text = "SB：" + Mathf.Abs(rot_under).ToString() + "°L";
            }
            else
            {
                move_data_value2.text = "SB：" + Mathf.Abs(rot_under).ToString() + "°B";

            }



        }



    }


    public void Down_L1()
    {

        L_DOWN_1 = true;
        // Each press restarts the shared count, so the newest press sets the repeat delay for all
        // held buttons.
        count = 0;
    }

    public void Down_R1()
    {

        R_DOWN_1 = true;
        count = 0;
    }

    public void Down_L2()
    {

        L_DOWN_2 = true;
        count = 0;
    }

    public void Down_R2()
    {

        R_DOWN_2 = true;
        count = 0;
    }

    public void Up_L1()
    {

        // Release only clears this button's flag; the count keeps running while another button is
        // held.
        L_DOWN_1 = false;
    }

    public void Up_R1()
    {

        R_DOWN_1 = false;
    }

    public void Up_L2()
    {

        L_DOWN_2 = false;
    }

    public void Up_R2()
    {

        R_DOWN_2 = false;
    }



}
