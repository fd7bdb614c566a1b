using UnityEngine;

/// <summary>
/// Unloads the scene named Target_name, unless an error has been flagged first.
/// </summary>
public class Scene_Close : MonoBehaviour
{
    public string Target_name;
    private bool ERROR;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void Close()
    {
        // Once Set_ERROR has been called, Close does nothing, and nothing here clears the flag
        // again.
        if (ERROR)
        {
            return;
        }
        UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(Target_name);
    }
    public void Set_ERROR()
    {
        ERROR = true;
    }
}
