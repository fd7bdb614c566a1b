/*
 * Config menu that ignores navigation until the fade-in ends and drops further requests once a
 * fade-out to another scene has begun.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Config : MonoBehaviour
{
    public Fade fade;

    bool STOP = true;

    bool END;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (END) return;

        if (STOP)
        {
            if (!fade.GetState())
            {
                STOP = false;
            }

            return;
        }

    }

    public void GoMenu()
    {
        if (STOP || END) return;

        fade.Fade_Start("Menu");
        END = true;
    }

    public void AddUserData()
    {
        // The user data, help and version pages load additively on top, with no fade and no STOP
        // or END check.
        SceneManager.LoadScene("Config_User_Data", LoadSceneMode.Additive);
    }

    public void AddSubscription()
    {
        // Checks only END, so it can start a fade-out even during the fade-in.
        if (END) return;

        fade.Fade_Start("Config_Subscription");
        END = true;
    }

    public void AddHelp()
    {
        SceneManager.LoadScene("Config_Help", LoadSceneMode.Additive);
    }

    public void AddVersion()
    {
        SceneManager.LoadScene("Config_Version", LoadSceneMode.Additive);
    }
}
