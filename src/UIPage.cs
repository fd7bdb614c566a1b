/*
 * Fades a UI page in or out by stepping one shared alpha each frame and applying it to every
 * listed image and text. Set_IN activates the page and starts the fade-in; Set_OUT starts the
 * fade-out. When a fade finishes, the final alpha is applied once more, the flag is cleared and
 * capture.ClearActive(Page_Num) is notified. A finished fade-out also deactivates the page's
 * GameObject. SetButtonColor separately highlights one entry of Buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPage : MonoBehaviour
{
    /// <summary>
    /// A full fade from 0 to 1 or back takes about speed seconds, because each frame moves alpha by
    /// deltaTime / speed; for example, speed 2 at 0.5 s per frame gives steps of 0.25.
    /// </summary>
    public float speed = 1.0f;
    public float alpha = 1.0f;

    public Capture capture;
    public GameObject[] objects;
    /// <summary>
    /// Filled in Start so that images[i] is the Image on objects[i]; Update indexes both by the
    /// same i, so each object needs an Image component.
    /// </summary>
    private List<Image> images = new List<Image>();
    public GameObject[] objects_alpha;
    /// <summary>
    /// Parallel to objects_alpha in the same way that images is parallel to objects.
    /// </summary>
    private List<Image> images_alpha = new List<Image>();
    public Text[] texts;
    public Text[] color_texts;
    public Image[] Buttons;
    //情報
    public bool IN = false;//インが完了しているか
    public bool OUT = false;//アウト中か
    public int Page_Num = 0;//ページ番号
    /// <summary>
    /// Scales the fade for objects_alpha only, so at full fade-in those images reach sp_alpha
    /// instead of 1; for example, sp_alpha 0.5 with alpha 0.4 gives 0.2.
    /// </summary>
    public float sp_alpha;//最大時アルファ


    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < objects.Length; i++)
        {
            images.Add(objects[i].GetComponent<Image>());
        }
        for (int i = 0; i < objects_alpha.Length; i++)
        {
            images_alpha.Add(objects_alpha[i].GetComponent<Image>());
        }
    }

    // Update is called once per frame
    void Update()
    {
        //----入------------------------------
        if (IN)
        {
            // IN is checked before OUT, so if both are set only the fade-in runs. If alpha is
            // already 1 when IN is set, the first step ends the fade and ClearActive is called.
            if (alpha <= 1.0f)
            {
                alpha += 1.0f / speed * Time.deltaTime;
                // Clamping before the final write makes the last frame land exactly on 1 rather
                // than overshooting.
                if (alpha > 1.0f) { alpha = 1.0f;
                    for (int i = 0; i < objects.Length; i++)
                    {
                        Color tmp = images[i].color;
                        tmp.a = alpha;
                        images[i].color = tmp;
                    }
                    for (int i = 0; i < objects_alpha.Length; i++)
                    {
                        Color tmp = images_alpha[i].color;
                        tmp.a = alpha * sp_alpha;
                        images_alpha[i].color = tmp;
                    }
                    for(int i=0;i<texts.Length;i++)
                    {
                        // texts get their RGB forced to a fixed dark grey, while color_texts below
                        // keep their own RGB and only take the new alpha.
                        texts[i].color = new Color(0.2f, 0.2f, 0.2f, alpha);
                    }
                    for (int i = 0; i < color_texts.Length; i++)
                    {
                        Color tmp = color_texts[i].color;
                        tmp.a = alpha;
                        color_texts[i].color = tmp;
                    }
                    IN = false;//完了
                    // The capture is told only after the final alpha has been written, so it sees
                    // the page fully shown.
                    capture.ClearActive(Page_Num);
                }
                else
                {
                    for (int i = 0; i < objects.Length; i++)
                    {
                        Color tmp = images[i].color;
                        tmp.a = alpha;
                        images[i].color = tmp;
                    }
                    for (int i = 0; i < objects_alpha.Length; i++)
                    {
                        Color tmp = images_alpha[i].color;
                        tmp.a = alpha * sp_alpha;
                        images_alpha[i].color = tmp;
                    }
                    for (int i = 0; i < texts.Length; i++)
                    {
                        texts[i].color = new Color(0.2f, 0.2f, 0.2f, alpha);
                    }
                    for (int i = 0; i < color_texts.Length; i++)
                    {
                        Color tmp = color_texts[i].color;
                        tmp.a = alpha;
                        color_texts[i].color = tmp;
                    }
                }
            }
        }
        //----出-------------------------------------
        else if (OUT)
        {
            // If alpha is already 0 when OUT is set, this branch does not run, so OUT stays set
            // and the page stays active.
            if(alpha>0.0f)
            {
                alpha -= 1.0f / speed * Time.deltaTime;
                if(alpha<0.0f)
                {
                    // Same clamp-then-write pattern as the fade-in, landing exactly on 0.
                    alpha = 0.0f;
                    for (int i = 0; i < objects.Length; i++)
                    {
                        Color tmp = images[i].color;
                        tmp.a = alpha;
                        images[i].color = tmp;
                    }
                    for (int i = 0; i < objects_alpha.Length; i++)
                    {
                        Color tmp = images_alpha[i].color;
                        tmp.a = alpha * sp_alpha;
                        images_alpha[i].color = tmp;
                    }
                    for (int i = 0; i < texts.Length; i++)
                    {
                        texts[i].color = new Color(0.2f, 0.2f, 0.2f, alpha);
                    }
                    for (int i = 0; i < color_texts.Length; i++)
                    {
                        Color tmp = color_texts[i].color;
                        tmp.a = alpha;
                        color_texts[i].color = tmp;
                    }
                    OUT = false;
                    // The page is deactivated before capture is notified, so it is already hidden
                    // when ClearActive runs.
                    gameObject.SetActive(false);
                    capture.ClearActive(Page_Num);
                }
                else
                {
                    for (int i = 0; i < objects.Length; i++)
                    {
                        Color tmp = images[i].color;
                        tmp.a = alpha;
                        images[i].color = tmp;
                    }
                    for (int i = 0; i < objects_alpha.Length; i++)
                    {
                        Color tmp = images_alpha[i].color;
                        tmp.a = alpha * sp_alpha;
                        images_alpha[i].color = tmp;
                    }
                    for (int i = 0; i < texts.Length; i++)
                    {
                        texts[i].color = new Color(0.2f, 0.2f, 0.2f, alpha);
                    }
                    for (int i = 0; i < color_texts.Length; i++)
                    {
                        Color tmp = color_texts[i].color;
                        tmp.a = alpha;
                        color_texts[i].color = tmp;
                    }
                }
                
            }
        }
    }
    
    public void Set_IN()
    {
        // Activation has to come first, because an inactive GameObject gets no Update calls and
        // the fade would never advance.
        gameObject.SetActive(true);
        IN = true;
    }

    public bool Set_OUT()
    {
        // Has no effect while IN is set, because Update checks IN first; the return value is
        // always true.
        OUT = true;      
        return true;
    } 

    public void SetButtonColor(int num)
    {
           // A num outside Buttons throws here, before any other button is touched.
           Buttons[num].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        for (int i = 0; i < Buttons.Length; i++) {
            if(i!=num)
            {
                // Every other button is set to half-grey at full opacity, so exactly one button
                // shows as selected.
                Buttons[i].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
        }
    }
}
