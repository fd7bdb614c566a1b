using UnityEngine;

public class arrow : MonoBehaviour
{
    public Input_Check Input_Check;

    public int move_pos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Button handler that forwards this arrow's fixed move_pos to Input_Check.
    /// </summary>
    public void Click()
    {
        this.Input_Check.Set_targetMove_H(move_pos);
    }

}
