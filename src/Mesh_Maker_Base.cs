/*
 * Builds one flat quad, 6.48 by 7.4 units, and gives it to the MeshFilter with a material. Start
 * sets the base corner and cell size, Make fills the vertex, index and UV lists from them, and
 * only then are the lists copied into the Mesh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mesh_Maker_Base : MonoBehaviour {


    Vector2 size = new Vector2(SIZE_3D_X, SIZE_3D_Y);
    private const float SIZE_3D_X = 6.48f;
    private const float SIZE_3D_Y = 7.4f;
    private const float OFFSET_Y = 1.4f;

    public List<Vector3> vertexList = new List<Vector3>();     //vert情報
    public List<Vector2> uvList = new List<Vector2>();                 //uv情報
    public List<int> indexList = new List<int>();             //index情報   

    private const int X = 2;
    private const int Y = 2;

    public Material mat;
    Mesh mesh;

    float cut_x, cut_y;  //テクスチャの割る量

    public Vector2 minSize;  //1マスのサイズ
    public Vector2 basePosition;

    // Use this for initialization
    void Start () {



        basePosition.x= -SIZE_3D_X / 2;

        // Lower-left corner of the quad: x = -3.24 centres it and y = -3.7 + 1.4 = -2.3 raises it
        // by OFFSET_Y.
        basePosition.y = -SIZE_3D_Y / 2+OFFSET_Y;

        mesh = new Mesh();

        minSize.x = size.x / 1;

        minSize.y = size.y / 1;

        // Make reads basePosition and minSize, so both must be set before this call.
        Make();

        mesh.SetVertices(vertexList);
        mesh.SetUVs(0, uvList);
        mesh.SetIndices(indexList.ToArray(), MeshTopology.Triangles, 0);



       

        GetComponent<MeshFilter>().sharedMesh = mesh;
        GetComponent<MeshRenderer>().material = mat;




    }
	
	// Update is called once per frame
	void Update () {
    

    }

    public void Set_Material(Material m) {

        mat = m;

        GetComponent<MeshRenderer>().material = mat;
    }

    public void MeshUpdate() {

      
        // mesh only exists once Start has run, so an earlier call does nothing.
        if (mesh != null) {

            GetComponent<MeshFilter>().sharedMesh = mesh;
            GetComponent<MeshRenderer>().material = mat;
        }


    }


    void Make() {

        



        // Vertex index is i*Y + j, giving 0 at (-3.24,-2.3), 1 at (-3.24,5.1), 2 at (3.24,-2.3)
        // and 3 at (3.24,5.1).
        for (int i = 0; i < X; i++)
        {
            for (int j = 0; j < Y; j++)
            {
                //左上開始
                vertexList.Add(new Vector3(i * minSize.x + basePosition.x, j*minSize.y + basePosition.y, 0));
            }
        }



        //側面を作る面のインデックス
        for (int idx = 0; idx < X - 1; idx++)
        {
            for (int idy = 0; idy < Y - 1; idy++)
            {
                // With X = Y = 2 this runs once and adds triangle 0,1,2.
                indexList.Add(idy + idx * Y);
                indexList.Add(idy + idx * Y + 1);
                indexList.Add(idy + idx * Y + Y);
               
            }
        }

        //底面底面作るインデックス
        for (int idx = X; idx > X - 1; idx--)
        {
            for (int idy = Y-1; idy < Y; idy++)
            {
                // Only idx = 2 and idy = 1 pass these loop bounds, so this adds 3,2,1, the other
                // half of the quad.
                indexList.Add(idx * Y - idy);
                indexList.Add((idx * Y - idy) - 1);
                indexList.Add((idx - 1) * Y - idy  );
                
            }
        }

   

        cut_x = 1;
        cut_y = 1;

        
      

        for (int idx = 0; idx < X; idx++)
        {
            for (int idy = 0; idy < Y; idy++)
            {

                // u = 1 - idx gives the left column u = 1 and the right column u = 0, so the
                // texture is mirrored left to right.
                uvList.Add(new Vector2(1-idx* cut_x, idy* cut_y));
            }
        }
     



    }



}
