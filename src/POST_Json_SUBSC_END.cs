/*
 * Posts the saved access code and app version as JSON to a subscription-ending page and reloads
 * Config_Subscription when the reply allows it. Send starts the Post coroutine and arms a 5 second
 * timeout that Update checks on the ACCESS flag. The first of the two to clear that flag reports,
 * and the other does nothing. On a 200 reply with a nonzero mente, Reload is called. A mente of 0
 * formats the maintenance times, ends loading with code 2, and hands the times to the Maintenance
 * object through TimePass when the next scene loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class POST_Json_SUBSC_END : MonoBehaviour
{
    private string url = "https://dev.example/subsc/END_SUBSC.php";
    public Config_Subscription Config_Subscription;
    public string Version;
    private string time1;
    private string time2;
    private string access;
    /// <summary>
    /// Marks an open request; cleared by whichever of the timeout or the reply comes first.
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
                Config_Subscription.EndLoading(500);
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
        // The coroutine stops at its first yield before this call returns, so count and ACCESS are
        // ready before Post checks them on a later frame.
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
                UnityEngine.Debug.Log(request.downloadHandler.text);
                // A nonzero mente calls Reload; the Subscription field of ResData is parsed but
                // not read in this class.
                if (res2.mente != 0)
                {
                    Config_Subscription.Reload();
                }
                else
                {
                    // hhmm packing: 2359 gives "23:59", and 5 gives "0:05", since D2 pads the
                    // minutes but the hours are not padded.
                    time1 = (res2.time1 / 100).ToString() + ":" + (res2.time1 % 100).ToString("D2");
                    time2 = (res2.time2 / 100).ToString() + ":" + (res2.time2 % 100).ToString("D2");
                    // Subscribes TimePass, which fires on the next scene load and then
                    // unsubscribes.
                    UnityEngine.SceneManagement.SceneManager.sceneLoaded += TimePass;
                    Config_Subscription.EndLoading(2);
                }
            }
            else
            {
                // A non-200 status ends loading with code 500, like the timeout.
                Config_Subscription.EndLoading(500);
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
        public bool Subscription;
    }
    public class ResData2
    {
        public int mente;
        public int time1;
        public int time2;
    }
    private void TimePass(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
    {
        GameObject.Find("MaintenanceManager").GetComponent<Maintenance>().SetTime(time1, time2);
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= TimePass;
    }
}
