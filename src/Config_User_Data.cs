/*
 * Shows the user ID and app version, requests the user data on Start and fills in the ID through
 * Set_ID.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Config_User_Data : MonoBehaviour
{
    public POST_Json_User_Data POST_Json_User_Data;

    public Text User_ID;

    public Text Version;

    public Scene_Close Scene_Close;

    public GameObject Network_Error;

    bool ERROR;
    // Start is called before the first frame update
    void Start()
    {
        User_ID.text = "User ID：";

        Version.text = "バージョン情報：ver" + Application.version;

        POST_Json_User_Data.Send();
    }

    // Update is called once per frame
    void Update()
    {
        if(ERROR)
        {
            if(Input.GetMouseButtonUp(0))
            {
                SceneManager.LoadScene("title");
            }
        }
    }

    public void Set_ID(string str)
    {
        User_ID.text = "User ID：" + str;
    }

    public void EndLoading(int mode)
    {
        // Code 2 opens Maintenance and 3 opens VersionUp; 1 and other codes do nothing.
        switch(mode)
        {
            case 2:
                SceneManager.LoadScene("Maintenance");
                break;

            case 3:
                SceneManager.LoadScene("VersionUp");
                break;

            case 500:
                Network_Error.SetActive(true);

                Scene_Close.Set_ERROR();
                // On a network error, ERROR is raised one second later, so only a mouse release
                // after that delay sends the player to the title scene.
                Invoke("SetERROR", 1f);
                break;

            case 1:
                break;
        }
    }

    void SetERROR()
    {
        ERROR = true;
    }
}
