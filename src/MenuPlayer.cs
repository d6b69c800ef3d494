/*
 * Character menu for browsing characters, unlocking one and upgrading its tap level and seven
 * skill levels with gold. Opening starts the showcase rotation and animation and reads the current
 * index from PlayerManager; the left and right buttons respawn the viewed character and redraw
 * every row. Each purchase checks gold, subtracts it through GameGold and copies it into
 * SavingData. It then raises the level on the PlayerStatus, stores it with SetCharacterLevel,
 * saves, reports to AnalyticsIntegration and refreshes the rows. skillContents needs at least
 * eight rows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuPlayer : MenuCanvasBase {
	public ShowcaseCamRotate showcase = null;
	public Animator playerAnim = null;
	public PlayerManager playerMng = null;
	public GameObject btnOk = null;
	public Text priceText = null;
	public Text tapBonusText = null;
	public Text skillBonusText = null;
	public Text goldBonusText = null;
	public MessagePopup msgBox = null;
	public GameGold gameGold = null;
	public GameObject upgradeEffect = null;
	/// <summary>
	/// Row 0 is the tap row and rows 1 to 7 are skills; each row needs children LvText, DmgText,
	/// Button and Button/BtnText, while DmgSubText and DmgSubImage are optional.
	/// </summary>
	public GameObject[] skillContents = null;

	SkillButtonManager skillBtnMng = null;
	Tutorial tutorial;

	int currPlayerIdx = 0;
	int viewPlayerIdx = 0;

	protected override void Awake () {
		base.Awake ();
		ConnectPlayer ();
		if (playerMng == null) {
			playerMng = GameObject.FindObjectOfType<PlayerManager>();
		}
		if (msgBox == null) {
			msgBox = GameObject.FindObjectOfType<MessagePopup>();
		}
		if (gameGold == null) {
			GameObject objGameGold = GameObject.FindGameObjectWithTag ("GameGold");
			if (objGameGold) {
				gameGold = objGameGold.GetComponent<GameGold> ();
			}
		}
		skillBtnMng = GameObject.FindObjectOfType<SkillButtonManager>();
		tutorial = GameObject.FindObjectOfType<Tutorial> ();
	}

	/// <summary>
	/// Searches only while playerAnim is null, which for a Unity object also covers a destroyed
	/// one, so calls after a respawn can pick up the new player's Animator.
	/// </summary>
	bool ConnectPlayer(){
		if (playerAnim == null) {
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			if (player) {
				playerAnim = player.GetComponent<Animator>();
			}
		}
		if (playerAnim) {
			return true;
		}
		return false;
	}

	public override void OpenCanvas(){
		base.OpenCanvas ();
		StartShowcase (true);
		// Both indexes start at the active character, so closing without browsing keeps it.
		currPlayerIdx = playerMng.GetPlayerIndex ();
		viewPlayerIdx = currPlayerIdx;
		UpdateButtons ();
	}

	/// <summary>
	/// An unlocked viewed character becomes the current one; the current one is spawned again so
	/// that it fights with the levels bought.
	/// </summary>
	public override void CloseCanvas(){
		base.CloseCanvas ();
		if (playerMng.GetPlayerStatus (viewPlayerIdx).GetPlayerProperty ().lvTap > 0) {
			playerMng.SetPlayerIndex (viewPlayerIdx);
		}
		playerMng.SpawnNewPlayer ();
		StartShowcase (false);
	}

	public void StartShowcase(bool flag){
		// player rotate
		if (showcase) {
			if(flag){
				showcase.StartRotation();
			}else{
				showcase.StopRotation();
			}
		}
		// player animation
		if (ConnectPlayer ()) {
			if (flag) {
				// Trigger names must match parameters in the player's Animator controller.
				playerAnim.SetTrigger ("showcase");
			} else {
				playerAnim.SetTrigger ("idle");
			}
		}
	}

	void UpdateButtons(){
		PlayerStatus status = playerMng.GetPlayerStatus (viewPlayerIdx);
		// lvTap above 0 marks an unlocked character; the price text is only refreshed while it is
		// locked.
		if (status.GetPlayerProperty ().lvTap > 0) {
			btnOk.SetActive (false);
		} else {
			btnOk.SetActive (true);
			if(priceText){
				priceText.text = HelperUtil.GetNumberString ((uint)status.GetPlayerInfo ().unlockPrice);
			}
		}

		// The tap row uses the character's max level; each skill row passes maxLv 1, so it reads
		// Unlocked or Locked instead of a level.
		UpdateSkillInfo (skillContents[0], (uint)status.GetPlayerProperty ().lvTap
			, status.GetTapDamage (true)
			, (uint)status.GetTapUpgradePrice (), (uint)status.GetMaxLevel ());
		UpdateSkillInfo (skillContents[1], (uint)status.GetPlayerProperty ().lvSkill1
			, status.GetSkillDamage (true, 1), status.GetSkillPrice (1), 1);
		UpdateSkillInfo (skillContents[2], (uint)status.GetPlayerProperty ().lvSkill2
			, status.GetSkillDamage (true, 2), status.GetSkillPrice (2), 1);
		UpdateSkillInfo (skillContents[3], (uint)status.GetPlayerProperty ().lvSkill3
			, status.GetSkillDamage (true, 3), status.GetSkillPrice (3), 1);
		UpdateSkillInfo (skillContents[4], (uint)status.GetPlayerProperty ().lvSkill4
			, status.GetSkillDamage (true, 4), status.GetSkillPrice (4), 1);
		UpdateSkillInfo (skillContents[5], (uint)status.GetPlayerProperty ().lvSkill5
			, status.GetSkillDamage (true, 5), status.GetSkillPrice (5), 1);
		UpdateSkillInfo (skillContents[6], (uint)status.GetPlayerProperty ().lvSkill6
			, status.GetSkillDamage (true, 6), status.GetSkillPrice (6), 1);
		UpdateSkillInfo (skillContents[7], (uint)status.GetPlayerProperty ().lvSkill7
			, status.GetSkillDamage (true, 7), status.GetSkillPrice (7), 1);

		UpdatePlayerInfo ();
	}

	void UpdatePlayerInfo(){
		PlayerStatus status = playerMng.GetPlayerStatus (viewPlayerIdx);

		tapBonusText.text = "+ " + status.GetPlayerInfo ().tapBonus + " %";
		skillBonusText.text = "+ " + status.GetPlayerInfo ().skillBonus + " %";
		goldBonusText.text = "+ " + status.GetPlayerInfo ().goldBonus + " %";
	}

	/// <summary>
	/// Children are found by path; if LvText, DmgText, Button/BtnText or Button is missing, Find
	/// returns null and the .gameObject access throws.
	/// </summary>
	void UpdateSkillInfo(GameObject obj, uint lv, uint dmg, uint price, uint maxLv){
		Transform transFather = obj.GetComponent<Transform> ();
		Text textLv = transFather.Find ("LvText").gameObject.GetComponent<Text> ();
		Text textDmg = transFather.Find ("DmgText").gameObject.GetComponent<Text> ();
		Text textPrice = transFather.Find ("Button/BtnText").gameObject.GetComponent<Text> ();
		GameObject objBtn = transFather.Find ("Button").gameObject;

		// The level and damage labels plus any optional sub text or image are gathered so
		// ChangeColor tints them together.
		List<GameObject> colorObj = new List<GameObject>();
		colorObj.Add (textLv.gameObject);
		colorObj.Add (textDmg.gameObject);
		Transform subTrans = transFather.Find ("DmgSubText");
		if (subTrans) {
			colorObj.Add (subTrans.gameObject);
		}
		subTrans = transFather.Find ("DmgSubImage");
		if (subTrans) {
			colorObj.Add (subTrans.gameObject);
		}

		UpdateSkillInfo (textLv, textDmg, textPrice, objBtn, lv, dmg, price, maxLv, colorObj);
	}

	void UpdateSkillInfo(Text txtLv, Text txtDmg, Text txtPrice, GameObject btn
		, uint lv, uint dmg, uint price, uint maxLv, List<GameObject> colorObjs){
		// E.g. lv 3 with maxLv 10 shows Lv. 3 / 10 in white; lv 0 with maxLv 1 shows Locked and
		// greys the row.
		if (lv > 0) {
			if(maxLv > 1){
				txtLv.text = "Lv. " + lv + " / " + maxLv;
			}else{
				txtLv.text = "Unlocked";
			}
			ChangeColor (colorObjs, Color.white);
		}else{
			if(maxLv > 1){
				txtLv.text = "- / " + maxLv;
			}else{
				txtLv.text = "Locked";
			}
			ChangeColor (colorObjs, Color.gray);
		}
		txtDmg.text = HelperUtil.GetNumberString (dmg);
		// lv 10 of 10 shows a dash and hides the button; lv 0 of 1 shows the unlock price with the
		// button active.
		if (lv > 0 && maxLv <= lv) {
			txtPrice.text = "-";
			btn.SetActive(false);
		}else if (lv < maxLv) {
			txtPrice.text = string.Empty + HelperUtil.GetNumberString(price);
			btn.SetActive(true);
		}
	}

	void ChangeColor(List<GameObject> colorObjs, Color clr){
		foreach (GameObject obj in colorObjs) {
			// An object may carry a Text, an Image or both; each one found gets the colour.
			Text txt = obj.GetComponent<Text>();
			if(txt){
				txt.color = clr;
			}
			Image img = obj.GetComponent<Image>();
			if(img){
				img.color = clr;
			}
		}
	}

	void ChangeViewPlayer(int idx){
		// Respawns from viewPlayerIdx, redraws the rows, then reconnects to the new player's
		// Animator for later triggers.
		playerMng.SpawnNewPlayer(viewPlayerIdx);
		UpdateButtons ();
		ConnectPlayer ();
	}

	public void OnBtnLeft(){
		if (playerMng) {
			viewPlayerIdx = playerMng.GetNextIndex(viewPlayerIdx, false);
			ChangeViewPlayer(viewPlayerIdx);
		}
	}

	public void OnBtnRight(){
		if (playerMng) {
			viewPlayerIdx = playerMng.GetNextIndex(viewPlayerIdx, true);
			ChangeViewPlayer(viewPlayerIdx);
		}
	}

	public void OnBtnOk(){
		PlayerStatus status = playerMng.GetPlayerStatus (viewPlayerIdx);
		// The check runs before any change, so a refused unlock leaves gold and levels untouched.
		if (gameGold.currGold < status.GetPlayerInfo().unlockPrice) {
			msgBox.ShowMessagePopup("Not enough money", 1.5f, false);
			return;
		}
		gameGold.MinusGold ((uint)status.GetPlayerInfo().unlockPrice, true);
		SavingData.Instance.gold = gameGold.currGold;
		// Unlocking sets tap and skills 1 to 3 to level 1; skills 4 to 7 keep their values.
		status.GetPlayerProperty().lvTap = status.GetPlayerProperty().lvSkill1 
			= status.GetPlayerProperty().lvSkill2 = status.GetPlayerProperty().lvSkill3 = 1;
		// Slots 1 to 8 map to tap and skills 1 to 7, the same mapping UpgradeSkill uses with
		// skillidx+1.
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, 1, status.GetPlayerProperty().lvTap);
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, 2, status.GetPlayerProperty().lvSkill1);
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, 3, status.GetPlayerProperty().lvSkill2);
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, 4, status.GetPlayerProperty().lvSkill3);
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, 5, status.GetPlayerProperty().lvSkill4);
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, 6, status.GetPlayerProperty().lvSkill5);
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, 7, status.GetPlayerProperty().lvSkill6);
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, 8, status.GetPlayerProperty().lvSkill7);
		SavingData.Instance.SaveData ();
		AnalyticsIntegration.BuyCharacter (viewPlayerIdx);
		UpdateButtons ();
	}

	public void OnUpgradeTap(){
		PlayerStatus status = playerMng.GetPlayerStatus (viewPlayerIdx);
		// The max-level check runs before the gold check.
		if (status.GetPlayerProperty ().lvTap >= status.GetPlayerInfo().maxLv) {
			msgBox.ShowMessagePopup("Max level aready", 1.5f, false);
			return;
		}
		// The price is taken at the current level, before lvTap is incremented.
		if (gameGold.currGold < status.GetTapUpgradePrice()) {
			msgBox.ShowMessagePopup("Not enough money", 1.5f, false);
			return;
		}
		gameGold.MinusGold (status.GetTapUpgradePrice (), true);
		SavingData.Instance.gold = gameGold.currGold;
		status.GetPlayerProperty().lvTap++;
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, 1, status.GetPlayerProperty().lvTap);
		SavingData.Instance.SaveData ();
		AnalyticsIntegration.UpgradeCharacter (viewPlayerIdx, 1, status.GetPlayerProperty().lvTap);
		UpdateButtons ();
		UpgradeEffect ();
		// A Tutorial must exist in the scene; it is called here without a null check.
		tutorial.UpgradePlayer ();
	}

	public void OnUpgradeSkill(int idx){
		PlayerStatus status = playerMng.GetPlayerStatus (viewPlayerIdx);

		// Gold is checked here before the max-level check inside UpgradeSkill, so at max level
		// with too little gold the money message is shown.
		if (gameGold.currGold < status.GetSkillPrice(idx)) {
			msgBox.ShowMessagePopup("Not enough money", 1.5f, false);
			return;
		}

		// The switch picks which field is passed by ref, so UpgradeSkill raises that level on the
		// PlayerProperty itself; no case matches an idx outside 1 to 7, so no upgrade happens.
		switch (idx) {
		case 1:
			UpgradeSkill(ref status.GetPlayerProperty().lvSkill1, status, idx);
			break;
		case 2:
			UpgradeSkill(ref status.GetPlayerProperty().lvSkill2, status, idx);
			break;
		case 3:
			UpgradeSkill(ref status.GetPlayerProperty().lvSkill3, status, idx);
			break;
		case 4:
			UpgradeSkill(ref status.GetPlayerProperty().lvSkill4, status, idx);
			break;
		case 5:
			UpgradeSkill(ref status.GetPlayerProperty().lvSkill5, status, idx);
			break;
		case 6:
			UpgradeSkill(ref status.GetPlayerProperty().lvSkill6, status, idx);
			break;
		case 7:
			UpgradeSkill(ref status.GetPlayerProperty().lvSkill7, status, idx);
			break;
		}
	}

	void UpgradeSkill(ref int statusLv, PlayerStatus status, int skillidx){
		// The cap comes from GetPlayerInfo().maxLv, the same limit the tap level uses.
		if (statusLv >= status.GetPlayerInfo().maxLv) {
			msgBox.ShowMessagePopup("Max level aready", 1.5f, false);
			return;
		}
		// Gold is subtracted at the current level's price and copied into SavingData before the
		// level rises.
		gameGold.MinusGold (status.GetSkillPrice(skillidx), true);
		SavingData.Instance.gold = gameGold.currGold;
		statusLv++;
		SavingData.Instance.SetCharacterLevel (SavingData.CHARACTER_TYPE.PLAYER, viewPlayerIdx, skillidx+1, statusLv);
		SavingData.Instance.SaveData ();
		AnalyticsIntegration.UpgradeCharacter (viewPlayerIdx, skillidx+1, statusLv);
		UpdateButtons ();
		UpgradeEffect ();
		tutorial.UpgradeSkill ();
		tutorial.InvalidateSkill1Cooltime (skillidx);
	}

	void UpgradeEffect(){
		// The animation and effect only play when a player Animator is found; the upgrade itself
		// has already been applied.
		if(ConnectPlayer ()){
			playerAnim.SetTrigger("upgrade");
			if(upgradeEffect){
				// With a zero offset the effect spawns at the player's position with no rotation.
				Vector3 val = new Vector3(0,0,0);
				Instantiate(upgradeEffect, playerAnim.gameObject.GetComponent<Transform>().position + val, Quaternion.identity);
			}
		}
	}

	public void ShowMessagePopup(string msg){
		if (msgBox) {
			msgBox.ShowMessagePopup(msg, 1.5f, false);
		}
	}
}
