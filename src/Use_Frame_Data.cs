using UnityEngine;

public class Use_Frame_Data : MonoBehaviour
{
    public Frame_Point_Data Frame_Point_Data;
    public RectTransform[] rectTransforms;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Set_Data()
    {
        // Exactly eight points are always written, so rectTransforms needs at least eight entries.
        for(int i=0;i<8;i++)
        {
            rectTransforms[i].localPosition = Frame_Point_Data.GetPoints(i);
        }
    }
}
