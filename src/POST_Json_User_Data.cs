/*
 * Requests the user record for the saved login id as a JSON POST and shows the member id on
 * Config_User_Data. The flow matches the login sender: Send starts Post and arms a 5 second
 * timeout in Update, and the first of the two to clear ACCESS reports. On a 200 reply, maintenance
 * (code 2) or an update notice (code 3) ends loading first. Otherwise the member id, padded to
 * nine digits, is set, and code 1 follows. A login_id in the reply overwrites the saved one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class POST_Json_User_Data : MonoBehaviour
{
    private string url = "https://api.example/api/user/show";
    public Config_User_Data Config_User_Data;
    public string Version;
    private string time1;
    private string time2;
    private string access;
    /// <summary>
    /// Open-request flag shared by Update and Post; the first of the two to clear it reports.
    /// </summary>
    private bool ACCESS;
    private float count = 0;
    /// <summary>
    /// Becomes true after a code 2 or 3 and stays true for the life of this object, so later
    /// replies also skip the code 1 path.
    /// </summary>
    private bool END = false;
    void Start()
    {
    }
    void Update()
    {
        if (ACCESS)
        {
            count += Time.deltaTime;
            if (count > 5)
            {
                UnityEngine.Debug.Log("タイムアウト");
                Config_User_Data.EndLoading(500);
                ACCESS = false;
            }
        }
    }
    public void Send()
    {

        JsonData data = new JsonData();
        // With no saved id, the text "null" is sent as a string.
        access = PlayerPrefs.GetString("login_id", "null");
        data.login_id = access;
        data.ver = Application.version;
        string jsonstr = JsonUtility.ToJson(data);
        // Post stops at its first yield before this returns, and the reply is checked on a later
        // frame, so count and ACCESS are ready.
        StartCoroutine(Post(url, jsonstr));
        count = 0;
        ACCESS = true;
    }
    IEnumerator Post(string url, string jsonstr)
    {
        using (var request = new UnityWebRequest(url, "POST"))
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
            Debug.Log("受信");
            ACCESS = false;
            UnityEngine.Debug.Log(request.responseCode);
            if (request.responseCode == 200)
            {
                ResData res = JsonUtility.FromJson<ResData>(request.downloadHandler.text);
                ResData2 res2 = JsonUtility.FromJson<ResData2>(request.downloadHandler.text);
                // Maintenance takes priority: its times are stored and loading ends with code 2.
                if (res2.mainte_status)
                {
                    time1 = res2.start;
                    time2 = res2.end;
                    // TimePass passes the times on the next scene load and then unsubscribes.
                    UnityEngine.SceneManagement.SceneManager.sceneLoaded += TimePass;
                    Config_User_Data.EndLoading(2);
                    END = true;
                }
                // Checked only when maintenance has not already ended loading, and the text must
                // match exactly, trailing space included.
                if (res2.description == "Need to update " && !END)
                {
                    Config_User_Data.EndLoading(3);
                    END = true;
                }
                // The saved id is replaced whenever the reply carries one, even after a code 2 or
                // 3 has ended loading.
                if (res.login_id != null)
                {
                    PlayerPrefs.SetString("login_id", res.login_id);
                }
                else
                {
                    res.New = 1;
                }
                if (!END)
                {
                    // D9 pads to nine digits: a member_id of 1234 shows as "000001234", and longer
                    // values show in full.
                    Config_User_Data.Set_ID(res.member_id.ToString("D9"));
                    Config_User_Data.EndLoading(1);
                }
            }
            else
            {
                // A non-200 status ends loading with code 500, like the timeout.
                Config_User_Data.EndLoading(500);
            }
        }

    }
    public class JsonData
    {
        public string access_code;
        public string login_id;
        public string ver;
    }
    public class ResData
    {
        public int id;
        public string token;
        public int New;
        public string login_id;
        public int member_id;
    }
    /// <summary>
    /// Only start, end, mainte_status and description are read in this class.
    /// </summary>
    public class ResData2
    {
        public int mente;
        public int time1;
        public int time2;
        public string start;
        public string end;
        public bool mainte_status;
        public string description;
    }
    /// <summary>
    /// Finds MaintenanceManager by name, passes the saved start and end texts, and detaches itself
    /// so it runs once.
    /// </summary>
    private void TimePass(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
    {
        GameObject.Find("MaintenanceManager").GetComponent<Maintenance>().SetTime(time1, time2);
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= TimePass;
    }
}
