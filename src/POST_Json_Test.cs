/*
 * Sends the access code and app version as a JSON body to a test endpoint and parses a reply that
 * holds a status flag and a list of option records. The timeout and the single-outcome rule match
 * the other senders: Update counts 5 seconds while ACCESS is set, and Post drops a late reply. A
 * 200 reply is only parsed and logged. Nothing is passed to NowLoading on success, so loading is
 * ended only by a failure or a timeout, both with code 500.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class POST_Json_Test : MonoBehaviour
{
    private string url = "https://api.example/api/test";
    public NowLoading_Title NowLoading;
    public string Version;
    private string time1;
    private string time2;
    private string access;
    /// <summary>
    /// Set by Send and cleared by the first of the timeout or the reply.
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
        // With no saved access code, the text "non" is sent.
        access = PlayerPrefs.GetString("access", "non");
        data.access_code = access;
        data.ver = Application.version;
        string jsonstr = JsonUtility.ToJson(data);
        // Post has already run to its first yield when this returns, so the JSON is logged after
        // the request has started.
        StartCoroutine(Post(url, jsonstr));
        UnityEngine.Debug.Log("Json:" + jsonstr);
        count = 0;
        ACCESS = true;
    }
    IEnumerator Post(string url, string jsonstr)
    {
        using (var request = new UnityWebRequest(url, "GET"))
        {
            var bodyRaw = System.Text.Encoding.UTF8.GetBytes(jsonstr);
            request.uploadHandler = new UploadHandlerRaw(bodyRaw);
            request.downloadHandler = new DownloadHandlerBuffer();
            //Content-Type は配信状態と連動しているため、以下の一行は必須
            request.SetRequestHeader("Content-Type", "application/json");
            Debug.Log("送信");
            yield return request.SendWebRequest();
            // A reply after the timeout has been reported is dropped, so only one outcome is shown.
            if (!ACCESS) yield break;
            // Logs the address the request was sent to, before the status.
            UnityEngine.Debug.Log(request.url);
            Debug.Log("受信");
            ACCESS = false;
            UnityEngine.Debug.Log(request.responseCode);
            if (request.responseCode == 200)
            {
                // JsonUtility fills nested class fields and arrays of classes only when those
                // classes carry [Serializable], which is why OPTION and ResData4 have it; options
                // gets one OPTION per object in the JSON array.
                ResData4 res4 = JsonUtility.FromJson<ResData4>(request.downloadHandler.text);
                UnityEngine.Debug.Log(request.downloadHandler.text);
            }
            else
            {
                // Only a non-200 status reaches NowLoading here, with code 500.
                NowLoading.EndLoading(500);
            }
        }

    }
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
    /// Marked [Serializable] so it can be filled as an element of the ResData4 options array.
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
    /// <summary>
    /// Reply shape for this endpoint: a status flag and an array of option records.
    /// </summary>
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
