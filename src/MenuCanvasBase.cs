/*
 * Base for menu canvases: Awake finds a GameController if none is assigned, opening marks the
 * canvas open and sets the menu state, and closing only clears the flag.
 */
using UnityEngine;

public class MenuCanvasBase : MonoBehaviour {
	public GameController gameCtrl = null;
	public bool opened = false;

	protected virtual void Awake () {
		if (gameCtrl == null) {
			gameCtrl = GameObject.FindObjectOfType<GameController> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public virtual void OpenCanvas(){
		opened = true;
		if (gameCtrl) {
			gameCtrl.gameState = GameController.GAME_STATE.GAME_MENU;
		}
	}
	public virtual void CloseCanvas(){
		opened = false;
	}
}
