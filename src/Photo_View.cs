using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one texture on its RawImage.
/// </summary>
public class Photo_View : MonoBehaviour {


    public RawImage Image;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void Set_Texture(Texture tex) {

        Image.texture = tex;


    }

}
