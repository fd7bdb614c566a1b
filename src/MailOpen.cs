/*
 * Opens the device mail app with a mailto link. The subject and body come from inspector texts
 * plus the device model, OS, app version, system language and the device's unique identifier,
 * which Start also shows on screen. A 1.5-second cooldown, counted down in Update, makes repeated
 * calls within that window return without doing anything.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MailOpen : MonoBehaviour
{
    //送信先アドレス
    [SerializeField]
    private string SEND_ADRESS;

    [SerializeField]
    private string VER;

    public string texteTitle;
    public string textTop;
    public string textCaution;


	public Text ID;


    float cooltime = 0;

    private const string NEW_LINE = "\n";

    // Use this for initialization
    void Start()
    {
		//端末固有IDの表示

		ID.text = SystemInfo.deviceUniqueIdentifier;
		
    }

    // Update is called once per frame
    void Update()
    {
        if (cooltime > 0)
        {
            cooltime -= Time.deltaTime;
            if (cooltime < 0)
            {
                cooltime = 0;
            }
        }
    }

    public void OpenMailer()
    {
        if (cooltime > 0)
        {
            return;
        }

        VER = Application.version;

        string mailTitle = texteTitle;
        string deviceModel = SystemInfo.deviceModel;
        // The body is the top text, three line breaks, the caution text, two line breaks, then one
        // info line per field.
        string mailBody = textTop + NEW_LINE + NEW_LINE + NEW_LINE + textCaution + NEW_LINE + NEW_LINE;
        mailBody += "Device   : " + deviceModel + NEW_LINE;
        mailBody += "OS       : " + SystemInfo.operatingSystem + NEW_LINE;
        mailBody += "Ver      : " + VER + NEW_LINE;
        mailBody += "Language : " + Application.systemLanguage.ToString() + NEW_LINE;
		mailBody += "uniqueID : " + SystemInfo.deviceUniqueIdentifier + NEW_LINE;

		//実効コードが含まれている可能性がある本文を安全化
        mailBody = Uri.EscapeDataString(mailBody);
        // Percent-encoding turns the newlines and spaces into escapes, so they survive inside the
        // URL.
        mailTitle = Uri.EscapeDataString(mailTitle);


        Application.OpenURL("mailto:" + SEND_ADRESS + "?subject=" + mailTitle + "&body=" + mailBody);

        cooltime = 1.5f;

    }
}
