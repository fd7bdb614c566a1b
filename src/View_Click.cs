using UnityEngine;
using UnityEngine.EventSystems;

public class View_Click : MonoBehaviour,IPointerClickHandler
{
    public View_Block View_Block;                                                   //ビューブロックのぶつら(写真へ行くためのセリフ)

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A click anywhere on this object opens the pair, so View_Block must be assigned in the
    /// inspector.
    /// </summary>
    public void OnPointerClick(PointerEventData pointerData)
    {
        View_Block.PickOpen();                                                      //写真を開く
    }
}
