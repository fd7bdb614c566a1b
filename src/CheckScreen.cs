using UnityEngine;
using UnityEngine.UI;

public class CheckScreen : MonoBehaviour
{
    public Text Text_Screen;

    // Start is called before the first frame update
    void Start()
    {
        // Shows the raw screen size in pixels on screen.
        Text_Screen.text = "w:" + Screen.width.ToString() + "h:" + Screen.height.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
