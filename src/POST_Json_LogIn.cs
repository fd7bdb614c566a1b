/*
 * Sends the saved login id and the app version as a JSON POST and reports exactly one outcome to
 * NowLoading_Title through EndLoading codes. Send starts the Post coroutine and arms a 5 second
 * watch that Update runs on the ACCESS flag. Whichever of the two clears ACCESS first decides the
 * outcome. On a 200 reply the body is read into two classes. A maintenance flag or an update
 * notice ends loading early with code 2 or 3; otherwise the member id is handed over and code 1
 * follows. Maintenance start and end texts wait in fields until the next scene loads, when
 * TimePass passes them on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class POST_Json_LogIn : MonoBehaviour
{
    private string url = "https://api.example/api/user/confirm";
    public NowLoading_Title NowLoading;
    public string Version;
    private string time1;
    private string time2;
    private string access;
    /// <summary>
    /// True while a request is open and nothing has been reported yet; Send sets it, and Update's
    /// timeout or Post's reply clears it.
    /// </summary>
    private bool ACCESS;
    private float count = 0;
    /// <summary>
    /// Set once a reply has ended loading with code 2 or 3, so later checks in that reply skip
    /// their own EndLoading; nothing in this class sets it back to false.
    /// </summary>
    private bool END = false;
    void Start()
    {
    }
    void Update()
    {
        // Send sets the timeout counter back to zero, so each request gets its own 5 seconds.
        if (ACCESS)
        {
            // Grows by frame time only while a request is open; at 60 frames a second, about 300
            // frames pass before it exceeds 5.
            count += Time.deltaTime;
            // After 5 seconds EndLoading(500) is called, and Post drops a reply that comes later.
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
        // With no saved id, the text "null" is sent as a string, not as a JSON null.
        access = PlayerPrefs.GetString("login_id", "null");
        data.login_id = access;
        data.ver= Application.version;
        Debug.Log(data.ver);
        string jsonstr = JsonUtility.ToJson(data);
        // StartCoroutine runs Post up to its first yield before returning, and the reply check in
        // Post runs on a later frame, so count and ACCESS are set in time.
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
            NowLoading.SetLoading();
            // Resumes when the request finishes, whatever its status; Post applies no time limit
            // itself.
            yield return request.SendWebRequest();
            // A reply after the timeout has been reported is dropped, so only one outcome is shown.
            if (!ACCESS) yield break;
            Debug.Log("受信");
            ACCESS = false;
            UnityEngine.Debug.Log(request.responseCode);
            if (request.responseCode == 200)
            {
                // Both classes read the same text; JsonUtility fills only the fields whose names
                // match keys, so each class takes its own part of the reply.
                ResData res = JsonUtility.FromJson<ResData>(request.downloadHandler.text);
                ResData2 res2 = JsonUtility.FromJson<ResData2>(request.downloadHandler.text);
                if (res2.mainte_status)
                {
                    time1 = res2.start;
                    time2 = res2.end;
                    // TimePass waits for the next scene load and then removes itself, so it passes
                    // the times once.
                    UnityEngine.SceneManagement.SceneManager.sceneLoaded += TimePass;
                    NowLoading.EndLoading(2);
                    END = true;
                }
                // Tested only when maintenance has not already ended loading; the description must
                // match exactly, trailing space included.
                if(res2.description== "Need to update " && !END)
                {
                    NowLoading.EndLoading(3);
                    END = true;
                }
                // Saves the id issued by the server so later logins and the user data screen send
                // it; a newly issued id means a new user, who is welcomed (New 0).
                if(res.login_id!=null)
                {
                    PlayerPrefs.SetString("login_id", res.login_id);
                    res.New = 0;
                }
                else
                {
                    // With no id in the reply, New is 1 when it reaches SetData below.
                    res.New = 1;
                }
                // Skipped after a code 2 or 3, so a maintenance or update reply never also reports
                // code 1.
                if (!END)
                {
                    NowLoading.SetData(res.member_id, res.New);
                    NowLoading.EndLoading(1);
                }
            }
            else
            {
                // A non-200 status uses code 500, the same code as the timeout.
                NowLoading.EndLoading(500);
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
    /// Finds the object named MaintenanceManager by name and passes the saved start and end texts,
    /// then unsubscribes so that a later scene load doesn't call it again.
    /// </summary>
    private void TimePass(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
    {
        GameObject.Find("MaintenanceManager").GetComponent<Maintenance>().SetTime(time1, time2);
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= TimePass;
    }
}
