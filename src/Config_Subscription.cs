/*
 * Subscription screen where Start sends the status request. EndLoading maps a result code to a
 * scene change or the error panel, and SetButton enables the one action that fits the subscription
 * state. Purchasing or cancelling sends another request and raises Wall.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Config_Subscription : MonoBehaviour
{
    public POST_Json_SUBSC POST_Json_SUBSC;

    public POST_Json_SUBSC_END POST_Json_SUBSC_END;

    public POST_Json_SUBSC_START POST_Json_SUBSC_START;

    public GameObject Network_Error;

    public GameObject Window_purchase;

    public GameObject Window_cancel;

    public GameObject Wall;

    bool ERROR;

    public Button purchase;

    public Button cancel;

    // Start is called before the first frame update
    void Start()
    {
        POST_Json_SUBSC.Send();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void EndLoading(int mode)
    {
        // Code 2 opens Maintenance and 500 shows the network error; 1 and any other code change
        // nothing.
        switch (mode)
        {
            case 2:
                SceneManager.LoadScene("Maintenance");
                break;

            case 500:
                Network_Error.SetActive(true);
                break;

            case 1:
                break;
        }
    }

    public void SetButton(bool SUB)
    {
        // Only ever turns a button on: a subscription enables cancel, otherwise purchase is
        // enabled.
        if(SUB)
        {
            cancel.interactable = true;
        }
        else
        {
            purchase.interactable = true;
        }
    }

    public void Reload()
    {
        SceneManager.LoadScene("Config_Subscription");
    }

    public void GoConfig()
    {
        SceneManager.LoadScene("Config");
    }

    public void Open_Window_purchase()
    {
        Window_purchase.SetActive(true);
    }

    public void Open_Window_cancel()
    {
        Window_cancel.SetActive(true);
    }

    public void Close_Window_purchase()
    {
        Window_purchase.SetActive(false);
    }

    public void Close_Window_cancel()
    {
        Window_cancel.SetActive(false);
    }

    public void Set_cancel()
    {
        POST_Json_SUBSC_END.Send();

        // Wall is raised right after the request is sent and is never lowered here; Reload or
        // GoConfig replace the whole scene.
        Wall.SetActive(true);
    }

    public void Set_start()
    {
        POST_Json_SUBSC_START.Send();

        Wall.SetActive(true);
    }
}
