/*
 * Keeps one GUI object alive across scene loads and, in any scene other than the one it woke in,
 * draws a green Back button that reloads that first scene.
 */
using UnityEngine;


public class WP8NativePreviewBackButton : WPNFeaturePreview {

	private string initalSceneName = "scene";


	public static WP8NativePreviewBackButton Create() {
		GameObject go =  new GameObject("BackButton");
		WP8NativePreviewBackButton controller = go.AddComponent<WP8NativePreviewBackButton>();
		return controller;
	}


	void Awake() {
		DontDestroyOnLoad(this.gameObject);

		initalSceneName = Application.loadedLevelName;
	}


	void OnGUI() {

		float buttonSize = 120;
		// With buttonSize 120, the button sits 144 pixels from the right edge and 24 from the top.
		float offset_right = Screen.width - (buttonSize * 1.2f);
		float offset_top = buttonSize * 0.2f;

		if(!Application.loadedLevelName.Equals(initalSceneName)) {
			Color c = GUI.color;
			GUI.color = Color.green; 
			if(GUI.Button(new Rect(offset_right, offset_top, buttonSize, buttonSize * 0.4f), "Back")) {
				Application.LoadLevel(initalSceneName);
			}
			GUI.color = c;
		}

	}

}
