/*
 * Re-fits the target camera's viewport every frame so it keeps the ratio in aspect, pillarboxing
 * or letterboxing within the band that starts at Y with height H.
 */
using UnityEngine;

public class AspectKeeper : MonoBehaviour
{
    [SerializeField]
    private Camera targetCamera;
    [SerializeField]
    private Vector2 aspect;
    [SerializeField]
    private float H = 1f;
    [SerializeField]
    private float Y;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Apply();
    }

    public void Apply()
    {
        float screenAspect = (float)Screen.width / Screen.height;
        float cameraAspect = aspect.x / aspect.y / screenAspect;

        Rect viewportRect = new Rect(0f, Y, 1f, H);

        // Example with a 9:16 aspect on a 1440x1920 screen: cameraAspect is 0.5625 / 0.75 = 0.75,
        // so the width is 0.75, centred at x 0.125.
        if (cameraAspect < 1f)
        {
            viewportRect.width = cameraAspect;
            viewportRect.x = 0.5f - viewportRect.width * 0.5f;
        }
        else
        {
            viewportRect.height = H / cameraAspect;
            viewportRect.y = 0.5f - (0.5f - Y) / cameraAspect;
        }

        targetCamera.rect = viewportRect;
    }
}
