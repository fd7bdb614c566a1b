using UnityEngine;
using UnityEngine.UI;

public class User_Version : MonoBehaviour
{
    public Text Version;

    // Start is called before the first frame update
    void Start()
    {
       // Application.version is the version set in the player settings.
       Version.text = "バージョン情報：" + Application.version;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
