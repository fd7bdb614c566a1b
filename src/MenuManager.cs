/*
 * Main menu that sends the user to the Capture, Photo_View or Config scene through the fade;
 * buttons are ignored until the fade finishes and after the first navigation.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	public Fade fade;

	bool STOP = true;
	bool END;

	bool EMPTY_STORAGE;
	bool EMPTY_VIEW;

	public GameObject Window;
	// Use this for initialization
	void Start() {
	
	}

	// Update is called once per frame
	void Update() {
		if (END) {
			return;
		}

		if (EMPTY_VIEW) {
			if (Input.GetMouseButtonUp (0)) {
				EMPTY_STORAGE = false;
				EMPTY_VIEW = false;
				Window.SetActive (false);
			}
		}

		if (STOP) {
			if (!fade.GetState ()) {
				STOP = false;
			}
			return;
		}
	}

	public void GoPhoto() {
		if (STOP || END) {
			return;
		}

		// Below 1300 MB free, the first press opens a warning window and a second press while it
		// is up proceeds; dismissing the window clears the flag, so the warning shows again.
		if (Storage_Check.GetFreeDiscSpaceMB () < 1300 && !EMPTY_STORAGE) {
			EMPTY_STORAGE = true;
			// EMPTY_VIEW is set 0.1 s later, so the dismiss check in Update starts only after that
			// delay.
			Invoke ("SetUp", 0.1f);
			Window.SetActive (true);
		} else {
			fade.Fade_Start ("Capture");
			END = true;
		}
	}

	public void GoData() {
		if (STOP || END) {
			return;
		}
		fade.Fade_Start ("Photo_View");
		END = true;
	}

	public void GoConfig() {
		if (STOP || END) {
			return;
		}
		fade.Fade_Start ("Config");
		END = true;
	}

	void SetUp() {
		EMPTY_VIEW = true;
	}
}
