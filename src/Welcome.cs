using UnityEngine;

public class Welcome : MonoBehaviour
{
    public Title Title;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The first release of a click or tap anywhere tells Title and hides this panel.
        if(Input.GetMouseButtonUp(0))
        {
            Title.SetWelcome(false);
            gameObject.SetActive(false);
        }
    }
}
