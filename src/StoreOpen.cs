using UnityEngine;

/// <summary>
/// Opens the store page, with a 1.5 second cooldown so repeated taps open it only once.
/// </summary>
public class StoreOpen : MonoBehaviour
{
    [SerializeField] private string url_android;
    [SerializeField] private string url_iOS;
    float cooltime = 0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(cooltime>0f)
        {
            cooltime -= Time.deltaTime;
            if(cooltime<0f)
            {
                cooltime = 0f;
            }
        }
    }
    public void OpenUrl()
    {
        if(cooltime>0f)
        {
            return;
        }
        // An iOS build opens url_iOS, any other url_android.
#if UNITY_IOS
        Application.OpenURL(url_iOS);
#else
        Application.OpenURL(url_android);
#endif
        cooltime = 1.5f;
    }
}
