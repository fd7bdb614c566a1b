using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Button_Base : MonoBehaviour
{
    public Slider slider;

    public int patern_num;

    public RectTransform rt;

    float value;

    float last_value;

    float limit;

    // Start is called before the first frame update
    void Start()
    {
        // Patterns below 5 fit without scrolling, so the slider is hidden and limit stays 0.
        if(patern_num < 5)
        {
            slider.gameObject.SetActive(false);
            return;
        }

        // Scroll range grows 250 per pattern above 5; pattern 5 gives 200, pattern 7 gives 700.
        limit = (patern_num - 5) * 250 + 200;
    }

    // Update is called once per frame
    void Update()
    {
        value = slider.value;

        if(value != last_value)
        {
            // Slider 0..1 shifts the row left by up to limit units.
            rt.localPosition = new Vector3(value * -limit, 0, 0);
            last_value = value;
        }
    }

    public void ViewSlider(bool state)
    {
        // Patterns below 5 need no scrolling, so the slider stays hidden.
        slider.gameObject.SetActive(state && patern_num >= 5);
    }
}
