using UnityEngine;

/// <summary>
/// Holds the heading and message strings that are looked up by index.
/// </summary>
public class TextData : MonoBehaviour
{
    public string[] top;
    public string[] mes;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public string GetTop(int  n)
    {
       // The index must be within the array, or an IndexOutOfRangeException is thrown.
       return top[n];
    }
    public string Getmes(int n)
    {
        return mes[n];
    }
}
