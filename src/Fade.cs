using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades in on scene start and fades out before loading NextScene.
/// </summary>
public class Fade : MonoBehaviour
{
    public Image fade;

    private float alpha = 1;

    public float speed = 1;

    string NextScene;

    bool FadeIn = true;

    bool FadeOut;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (FadeIn)
        {
            if (alpha > 0)
            {
                // speed is the duration in seconds for a full fade; speed 2 drops alpha by 0.5
                // each second.
                alpha -= 1.0f / speed * Time.deltaTime;

                if (alpha < 0)
                {
                    alpha = 0;
                    fade.color = new Color(0, 0, 0, alpha);
                    FadeIn = false;
                    // The overlay is hidden once clear so it no longer blocks input, unless a
                    // fade-out is already waiting.
                    fade.gameObject.SetActive(FadeOut);
                }
                else
                {
                    fade.color = new Color(0, 0, 0, alpha);
                }
            }
        }
        else
        {
            if (FadeOut == true)
            {
                if (alpha < 1)
                {
                    alpha += 1.0f / speed * Time.deltaTime;
                    if (alpha > 1)
                    {
                        alpha = 1;
                        FadeOut = false;
                        // The scene loads when alpha reaches 1, on the same frame the fade
                        // completes.
                        SceneManager.LoadScene(NextScene);
                    }
                    fade.color = new Color(0, 0, 0, alpha);
                }
            }
        }
    }

    /// <summary>
    /// A fade-out requested during the fade-in only begins after the fade-in ends.
    /// </summary>
    public void Fade_Start(string next)
    {
        // The overlay was hidden when the fade-in ended, so it is shown again for the fade-out.
        fade.gameObject.SetActive(true);
        FadeOut = true;

        NextScene = next;
    }

    public bool GetState()
    {
        return FadeIn || FadeOut;
    }
}
