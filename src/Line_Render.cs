using UnityEngine;

/// <summary>
/// Draws one line through the positions of the bit objects, read once at start; later movement of
/// the bits is not followed.
/// </summary>
public class Line_Render : MonoBehaviour {
	public GameObject beam;
	GameObject Line;
	LineRenderer LineRenderer;

	public GameObject[] bit;

	// Use this for initialization
	void Start () {
		Line = Instantiate (beam, new Vector3 (0, 0, 0), Quaternion.identity);
		LineRenderer = Line.GetComponent<LineRenderer> ();
		LineRenderer.positionCount = bit.Length;
		for (int i = 0; i < bit.Length; i++) {
			LineRenderer.SetPosition (i, bit [i].transform.position);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
