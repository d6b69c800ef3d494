/*
 * Waits one second after start, then shows a warning-style popup for two seconds if a MessagePopup
 * exists in the scene.
 */
using UnityEngine;
using System.Collections;

public class NoticeNotifier : MonoBehaviour {
	MessagePopup msgbox;

	// Use this for initialization
	void Start () {
		msgbox = GameObject.FindObjectOfType<MessagePopup>();
		NoticeTestVersion();
	}

	void NoticeTestVersion(){
		StartCoroutine ("TestVersionRoutine");
	}

	IEnumerator TestVersionRoutine(){
		yield return new WaitForSeconds(1.0f);
		if (msgbox) {
			msgbox.ShowMessagePopup("Tap Tap Shot",2.0f, true);
		}
	}
}
