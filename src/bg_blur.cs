using UnityEngine;

public class bg_blur : MonoBehaviour
{
    public RectTransform rt;
    public RectTransform canvas;

    // Start is called before the first frame update
    void Start()
    {
        // Sizes the panel in screen pixels, then the inverse canvas scale below cancels canvas
        // scaling so it covers the whole screen.
        rt.sizeDelta = new Vector2(Screen.width, Screen.height);

        rt.localScale = new Vector3(1f/canvas.localScale.x, 1f/canvas.localScale.y, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
