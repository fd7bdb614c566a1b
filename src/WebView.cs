/*
 * Opens an embedded web view at url with margins set against a 1080x1920 reference layout.
 */
using UnityEngine;

public class WebView : MonoBehaviour
{
    public WebViewObject webViewObject;
    public string url;

    // Start is called before the first frame update
    void Start()
    {
        Vector2 screen = new Vector2(1080.0f, 1920.0f);
        float nw = Screen.width;
        float nh = Screen.height;

        // Half of any extra width or height is added to each margin; for example, a 1440-wide
        // screen gives 200 + 180 = 380.
        int sub_screen_x = 200 + (int)((nw - screen.x) / 2.0f);
        int sub_screen_y_d = 100 + (int)((nh - screen.y) / 2.0f);
        int sub_screen_y_u = 500 + (int)((nh - screen.y) / 2.0f);


        webViewObject.Init();
        webViewObject.SetMargins(sub_screen_x, sub_screen_y_d, sub_screen_x, sub_screen_y_u);
        webViewObject.LoadURL(url);
        webViewObject.SetVisibility(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
