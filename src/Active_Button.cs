using UnityEngine;

/// <summary>
/// Empty component with no fields or behaviour of its own.
/// </summary>
public class Active_Button : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
