/*
 * Screen-space in-game HUD showing the enemy's health slider, text and name, the combo count with
 * its timer and unlock hint, and short popups. Opening it runs the MenuCanvasBase flow and then
 * sets the controller to the in-game state, replacing the menu state the base sets. ClearSavedData
 * wipes saved data and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : MenuCanvasBase {

	public GameObject enemyHealth = null;
	public Slider enemyHealthSlider = null;
	public GameObject comboTimmer = null;
	public Slider comboTimmerSlider = null;
	public Text comboText = null;
	public Animator comboTextAni;
	public Text enemyNameText = null;
	public Text enemyHealthText = null;
	public Text comboLeftText = null;

	public MessagePopup msgBox = null;

	// Use this for initialization
	void Start () {
		// An inspector-assigned popup is kept; the scene is only searched when none is set.
		if (msgBox == null) {
			msgBox = GameObject.FindObjectOfType<MessagePopup>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void OpenCanvas(){
		base.OpenCanvas ();
		if (gameCtrl) {
			gameCtrl.gameState = GameController.GAME_STATE.GAME_INGAME;
		}
	}

	public override void CloseCanvas(){
		base.CloseCanvas ();
	}

	/// <summary>
	/// Set the enemy health silder.
	/// </summary>
	/// <param name="curr">Curr.</param>
	/// <param name="max">Max.</param>
	public void SetEnemyHealth(uint curr, uint max){
		if (enemyHealthSlider) {
			enemyHealthSlider.maxValue = max;
			enemyHealthSlider.value = curr;
		}
		if (enemyHealthText) {
			enemyHealthText.text = HelperUtil.GetNumberString(curr) + "/" + HelperUtil.GetNumberString(max);
		}
		if (enemyHealth) {
			// The slider and text are refreshed first either way; the panel itself is hidden once
			// the enemy has no health left.
			if (curr <= 0) {
				enemyHealth.SetActive (false);
			} else {
				enemyHealth.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Set the enemy name to UI.
	/// </summary>
	/// <param name="name">Name.</param>
	public void SetEnemyName(string name){
		if (enemyNameText) {
			enemyNameText.text = name;
		}
	}

	public void SetCombo(int value, int unlockValue){
		SetComboText (value);
		SetComboLeftText (value, unlockValue);
	}

	void SetComboLeftText(int value, int unlockValue){
		if (comboLeftText == null) {
			return;
		}
		// E.g. value 3 with unlockValue 10 shows 7 combos left; at or past the unlock value it
		// shows 10% gold bonus per combo, so 12 gives 120%.
		int left = unlockValue - value;
		if (left > 0) {
			comboLeftText.text = left + " combo left for unlock new enemy";
		} else {
			comboLeftText.text = "Gold Bonus : " + (value*10) + "%";
		}
	}

	void SetComboText(int value){
		if (comboText) {
			if (value > 0) {
				comboText.text = "X" + value;
				if (comboTextAni) {
					// The pop trigger fires on every positive call, even if the count did not
					// change.
					comboTextAni.SetTrigger ("pop");
				}
			} else {
				comboText.text = string.Empty;
			}
		}
	}

	public void SetComboTimmer(int curr, int max){
		if (comboTimmerSlider) {
			comboTimmerSlider.maxValue = max;
			comboTimmerSlider.value = curr;
		}
		if (comboTimmer) {
			// The timer object is visible only while curr is above zero.
			comboTimmer.SetActive (curr > 0);
		}
	}

	public void ShowMessagePopup(string msg){
		if (msgBox) {
			msgBox.ShowMessagePopup(msg, 1.5f, false);
		}
	}

	public void ClearSavedData(){
		SavingData.Instance.ClearData ();
		// Reloading the loaded scene restarts it after the data is cleared.
		Application.LoadLevel (Application.loadedLevelName);
	}
}
