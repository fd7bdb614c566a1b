using UnityEngine;


/// <summary>
/// Holds the vertex index n given by Set_Maker and places its own GameObject locally.
/// </summary>
public class Move_Vertex : MonoBehaviour {

    private Mesh_Maker Mesh_Maker;

    public int num;


    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    void OnMouseDrag() {

       

    }

    public void Set_Maker(Mesh_Maker scr ,int n) {

        num = n;
        this.Mesh_Maker = scr;

    }

    public void Set_Pos(Vector3 pos) {


        // Local position, so the point stays relative to its parent.
        gameObject.transform.localPosition = pos; 
    }


}
