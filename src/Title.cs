/*
 * Runs the title screen: asks for camera permission on Android, sends the login request when
 * DEB_NET is set, then waits for the fade to finish before a click or tap fades to the Menu scene.
 * Update stops reading input once END or WELCOME is true. SetWelcome(false) clears the welcome
 * state and hides the Blind overlay.
 */
using UnityEngine.UI;
using UnityEngine;

public class Title : MonoBehaviour
{
    public POST_Json_LogIn POST_Json_LogIn;
    public POST_Json_Test POST_Json_Test;
    public POST_Json_Test2 POST_Json_Test2;
    public Fade fade;    
    public Image Blind;
    private bool LOAD;
    private bool STOP = true;
    private bool WELCOME;
    private bool END;
    public Rot_test Rot_Test;

    public bool DEB_NET = true;
    private bool isRequesting = false;
    void Start()
    {
        if (!UnityEngine.Android.Permission.HasUserAuthorizedPermission(UnityEngine.Android.Permission.Camera))
        {
            UnityEngine.Android.Permission.RequestUserPermission(UnityEngine.Android.Permission.Camera);
        }
        if (DEB_NET)
        {
            LOAD = true;
            POST_Json_LogIn.Send();
        }
    }

    // Update is called once per frame
    void Update()
    {

        // While a welcome is showing or the scene change has started, input is ignored.
        if (END || WELCOME)
        {
            return;
        }
        // STOP starts true, so input is read only after fade first reports GetState as false.
        if (STOP)
        {
            if (!fade.GetState())
            {
                STOP = false;
            }
            return;
        }
        // A single release starts the Menu fade and turns off landscape auto-rotation; END keeps
        // it from starting twice.
        if (Input.GetMouseButtonUp(0)&&!END)
        {
            fade.Fade_Start("Menu");
            Rot_Test.AutoRotateOFF();
            END = true;
        }
    }
    public void SetWelcome(bool f)
    {
        WELCOME = f;
        if (!WELCOME)
        {
            // Clears the overlay's color to fully transparent before deactivating it.
            Blind.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            Blind.gameObject.SetActive(false);
        }
    }
}
