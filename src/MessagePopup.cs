/*
 * Popup that scales in, holds, then scales out: status 0 is closed, 1 grows over fadeTime, 2 holds
 * for openTime, 3 shrinks over fadeTime. ShowMessagePopup sets the text, timing and icon and
 * restarts at state 1, even while a popup is showing. Update advances the states each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePopup : MonoBehaviour {

	int status = 0;
	float openTime = 1.5f;
	float fadeTime = 0.1f;
	float elapTime = 0.0f;

	RectTransform recttransform = null;

	public Text msgText;
	public Image imgBlock;
	public Image imgWarn;

	// Use this for initialization
	void Start () {
		recttransform = gameObject.GetComponent<RectTransform>();
		recttransform.localScale = Vector3.zero; //default closed
	}
	
	// Update is called once per frame
	void Update () {
		switch (status) {
		case 0:
			break;
		case 1:
			elapTime -= Time.deltaTime;
			if(elapTime < 0.0f){
				status = 2;
				elapTime = openTime;
				recttransform.localScale = Vector3.one;
			}else{
				Vector3 val = new Vector3();
				// Scale rises from 0 to 1: with fadeTime 0.1 and 0.05 left, 1 - 0.5 = 0.5.
				val.x = val.y = val.z = Mathf.Max(1.0f - (elapTime / fadeTime), 0.0f);
				recttransform.localScale = val;
			}
			break;
		case 2:
			elapTime -= Time.deltaTime;
			if(elapTime < 0.0f){
				status = 3;
				elapTime = fadeTime;
				recttransform.localScale = Vector3.one;
			}
			break;
		case 3:
			elapTime -= Time.deltaTime;
			if(elapTime < 0.0f){
				status = 0;
				elapTime = openTime;
				recttransform.localScale = Vector3.zero;
			}else{
				Vector3 val = new Vector3();
				// Scale falls as time runs out, e.g. 0.025 left gives 0.25.
				val.x = val.y = val.z = Mathf.Max(elapTime / fadeTime, 0.0f);
				recttransform.localScale = val;
			}
			break;
		}
	}

	public void ShowMessagePopup(string msg, float time, bool isWarn){
		msgText.text = msg;
		status = 1;
		openTime = time;
		elapTime = fadeTime;
		// A warning shows imgWarn and hides imgBlock; a normal message does the reverse.
		if (isWarn) {
			imgBlock.enabled = false;
			imgWarn.enabled = true;
		} else {
			imgBlock.enabled = true;
			imgWarn.enabled = false;
		}
	}
}
