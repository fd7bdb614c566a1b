using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Shows the live device orientation and switches left-landscape rotation on or off.
/// </summary>
public class Rot_test : MonoBehaviour
{
    public Text Text;
    // Start is called before the first frame update
    void Start()
    {
        AutoRotateON();
    }

    // Update is called once per frame
    void Update()
    {
        Text.text = Input.deviceOrientation.ToString();
    }
    /// 画面の自動回転ON

    public void AutoRotateON()
    {
        // Only landscape-left is changed here, and the other autorotate flags keep their current
        // values.
        Screen.autorotateToLandscapeLeft = true;
    }

    /// 画面の自動回転OFF

    public void AutoRotateOFF()
    {
        Screen.autorotateToLandscapeLeft = false;
        // Forces the screen back upright, because turning autorotate off does not rotate the
        // screen itself.
        Screen.orientation = ScreenOrientation.Portrait;
    }
}
