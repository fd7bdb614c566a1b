/*
 * Maintenance notice screen: SetTime fills the start and end labels, and input is ignored until
 * the fade finishes; after that, a released click or tap sets END, and from then on Update does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class Maintenance : MonoBehaviour {
	public Fade fade;

	bool STOP = true;
	bool END;

	public Text Time1;
	public Text Time2;

	void Start() {
	
	}

	// Update is called once per frame
	void Update() {
		if (END) {
			return;
		}

		if (STOP) {
			if (!fade.GetState ()) {
				STOP = false;
			}
			return;
		}

		if (Input.GetMouseButtonUp (0)) {
			END = true;
		}
	}

	public void SetTime(string t1, string t2) {
		Time1.text = "開始：" + t1;
		Time2.text = "終了：" + t2;
	}
}
