using UnityEngine;

public class WebOpen : MonoBehaviour
{
    [SerializeField] string url;
    float cooltime;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(cooltime>0.0f)
        {
            cooltime -= Time.deltaTime;
            if(cooltime<0.0f)
            {
                // Clamping at zero keeps the check in OpenUrl a plain greater-than-zero test.
                cooltime = 0.0f;
            }
        }
    }

    public void OpenUrl()
    {
        // Calls within 1.5 seconds of the last open are ignored, so a double tap opens the page
        // only once.
        if (cooltime > 0.0f)
            return;

        Application.OpenURL(url);

        cooltime = 1.5f;

    }
}
