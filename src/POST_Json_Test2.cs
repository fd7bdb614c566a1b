/*
 * Posts a fixed two-field form to a login test page and logs the reply text. Send builds and logs
 * the same JSON as the other senders, but Post doesn't use jsonstr; it sends name and name2 as
 * form fields instead. Update's 5 second timeout and the ACCESS flag decide which single outcome
 * is reported, and NowLoading hears only about failures, with code 500.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class POST_Json_Test2 : MonoBehaviour
{
    private string url = "https://dev.example/subsc/LOG_IN2.php";
     public NowLoading_Title NowLoading;
    public string Version;
    private string time1;
    private string time2;
    private string access;
    /// <summary>
    /// True from Send until the timeout or the reply reports.
    /// </summary>
    private bool ACCESS;
    private float count = 0;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (ACCESS)
        {
            count += Time.deltaTime;
            if (count > 5)
            {
                UnityEngine.Debug.Log("タイムアウト");
                NowLoading.EndLoading(500);
                ACCESS = false;
            }
        }
    }
    public void Send()
    {

        JsonData data = new JsonData();
        // With no saved access code, the text "non" is logged in the JSON.
        access = PlayerPrefs.GetString("access", "non");
        data.access_code = access;
        data.ver = Application.version;
        string jsonstr = JsonUtility.ToJson(data);
        StartCoroutine(Post(url, jsonstr));
        // Logged after StartCoroutine returns, when the form has already been handed to the
        // request.
        Debug.Log("Json:" + jsonstr);
        count = 0;
        ACCESS = true;
    }
    IEnumerator Post(string url,string jsonstr)
    {
        WWWForm req = new WWWForm();
        req.AddField("name", "TEST");
        req.AddField("name2", "TEST2");
        
        // UnityWebRequest.Post with a WWWForm encodes the fields and sets the form content type
        // itself, so no Content-Type header is set here.
        using (var request = UnityWebRequest.Post(url, req))
        {
            // The reply text logged below is read from this buffer.
            request.downloadHandler = new DownloadHandlerBuffer();
            
            Debug.Log("送信");
            yield return request.SendWebRequest();
            // A reply after the timeout has been reported is dropped, so only one outcome is shown.
            if (!ACCESS) yield break;
            Debug.Log("受信");
            ACCESS = false;
            UnityEngine.Debug.Log(request.responseCode);
            // Any status other than 200 counts as an error.
            if (request.responseCode == 200)
            {
                // A successful reply is only logged; loading is not ended from here.
                UnityEngine.Debug.Log(request.downloadHandler.text);
            }
            else
            {
                // Ends loading with code 500, the same code the timeout uses.
                NowLoading.EndLoading(500);
            }
        }

    }
    /// <summary>
    /// Fields written into the JSON that Send builds and logs.
    /// </summary>
    public class JsonData
    {
        public string access_code;
        public string ver;
    }
    public class ResData
    {
        public int id;
        public string token;
        public int New;
    }
    public class ResData2
    {
        public int mente;
        public int time1;
        public int time2;
    }
    public class ResData3
    {
        public int id;
        public string name;
        public string email;
    }
    /// <summary>
    /// [Serializable] lets JsonUtility fill this type as an array element of ResData4.
    /// </summary>
    [System.Serializable]
    public class OPTION
    {
        public int id;
        public string email;
        public string ver;
        public string created_at;
        public string updated_at;
    }
    [System.Serializable]
    public class ResData4
    {
        public bool status;
        public OPTION[] options;
    }

     private void TimePass(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
    {
        GameObject.Find("MaintenanceManager").GetComponent<Maintenance>().SetTime(time1, time2);
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= TimePass;
    }
}
