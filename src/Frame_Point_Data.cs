/*
 * Keeps six preset layouts of eight positions and the layout in use. Start fills the table and
 * copies layout 0 into usePoint. SetFrame copies another layout, moves the eight handles to it and
 * tells UIPage which one was chosen. GetPoints reads the layout currently in use.
 */
using UnityEngine;

public class Frame_Point_Data : MonoBehaviour
{
    public UIPage UIPage;

    /// <summary>
    /// Indexed [layout, point]: six layouts of eight points, each with z set to 0.
    /// </summary>
    Vector3[,] points = new Vector3[6, 8];

    Vector3[] usePoint = new Vector3[8];

    /// <summary>
    /// Handles in the same order as the eight points of a layout.
    /// </summary>
    public RectTransform[] rectTransforms;

    // Start is called before the first frame update
    void Start()
    {
        points[0, 0] = new Vector3(425.8f, -68f, 0);
        points[0, 1] = new Vector3(360.8f, -96.7f, 0);
        points[0, 2] = new Vector3(349.1f, -159.6f, 0);
        points[0, 3] = new Vector3(304f, -169.1f, 0);
        points[0, 4] = new Vector3(325f, -200.1f, 0);
        points[0, 5] = new Vector3(306.2f, -210f, 0);
        points[0, 6] = new Vector3(280.1f, -236f, 0);
        points[0, 7] = new Vector3(256.8f, -307.3f, 0);

        points[1, 0] = new Vector3(359f, -147f, 0);
        points[1, 1] = new Vector3(324f, -182f, 0);
        points[1, 2] = new Vector3(351f, -276f, 0);
        points[1, 3] = new Vector3(304f, -279f, 0);
        points[1, 4] = new Vector3(325f, -309f, 0);
        points[1, 5] = new Vector3(300f, -330f, 0);
        points[1, 6] = new Vector3(271f, -365f, 0);
        points[1, 7] = new Vector3(279f, -433f, 0);
        
        points[2, 0] = new Vector3(410f,  3.4f   , 0);
        points[2, 1] = new Vector3(365f, -54.5f  , 0);
        points[2, 2] = new Vector3(380f, -133f   , 0);
        points[2, 3] = new Vector3(357.5f, -163f , 0);
        points[2, 4] = new Vector3(360f,  -203f  , 0);
        points[2, 5] = new Vector3(350f,  -216f  , 0);
        points[2, 6] = new Vector3(335f, -233f   , 0);
        points[2, 7] = new Vector3(324f, -323f   , 0);
        
        points[3, 0] = new Vector3(402f, -111f   , 0);
        points[3, 1] = new Vector3(357f, -150f   , 0);
        points[3, 2] = new Vector3(373f, -230f   , 0);
        points[3, 3] = new Vector3(359f, -264f   , 0);
        points[3, 4] = new Vector3(361f, -312f   , 0);
        points[3, 5] = new Vector3(333f, -332f   , 0);
        points[3, 6] = new Vector3(309f, -386f   , 0);
        points[3, 7] = new Vector3(273f, -427f   , 0);

        points[4, 0] = new Vector3(410f, -30f    , 0);
        points[4, 1] = new Vector3(360f,  -72f   , 0);
        points[4, 2] = new Vector3(384f,  -155f  , 0);
        points[4, 3] = new Vector3(360f,  -190f  , 0);
        points[4, 4] = new Vector3(363f,  -231f  , 0);
        points[4, 5] = new Vector3(342f,  -250f  , 0);
        points[4, 6] = new Vector3(321f,  -277f  , 0);
        points[4, 7] = new Vector3(301f,  -317f  , 0);

        points[5, 0] = new Vector3(359f, -147f, 0);
        points[5, 1] = new Vector3(324f, -182f, 0);
        points[5, 2] = new Vector3(351f, -276f, 0);
        points[5, 3] = new Vector3(304f, -279f, 0);
        points[5, 4] = new Vector3(325f, -309f, 0);
        points[5, 5] = new Vector3(300f, -330f, 0);
        points[5, 6] = new Vector3(271f, -365f, 0);
        points[5, 7] = new Vector3(279f, -433f, 0);

        // Layout 0 becomes the active one here, but the handles in rectTransforms are not moved
        // until SetFrame is called.
        for (int i = 0; i < 8; i++)
        {
            usePoint[i] = points[0, i];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public Vector3 GetPoints(int i)
    {
        // Before Start runs, usePoint holds only zero vectors; i must be 0 to 7.
        return usePoint[i];
    }

    /// <summary>
    /// n must be 0 to 5 and rectTransforms needs at least eight entries, otherwise the indexing
    /// throws.
    /// </summary>
    public void SetFrame(int n)
    {
        for (int i = 0; i < 8; i++)
        {
            usePoint[i] = points[n, i];
            // Positions are applied as localPosition, relative to each handle's parent, so
            // usePoint and the handles match until a handle moves.
            rectTransforms[i].transform.localPosition = points[n, i];
        }

        // UIPage.SetButtonColor receives the same 0-based layout index.
        UIPage.SetButtonColor(n);
    }
}
