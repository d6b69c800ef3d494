/*
 * Menu for browsing and unlocking pets, with isDrone choosing drones or turrets. Opening reads the
 * current index from PetManager. The left and right buttons step viewPlayerIdx and respawn a
 * preview of that pet. OnBtnOk spends gold to unlock the viewed pet, records its level and the
 * gold in SavingData and saves. Closing keeps the viewed pet if it is unlocked, otherwise spawns
 * with index -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPet : MenuCanvasBase {
	public bool isDrone = false;
	public PetManager petMng = null;
	public GameObject btnOk = null;
	public Text infoText = null;
	public Text priceText = null;
	public MessagePopup msgBox = null;
	public GameGold gameGold = null;

	int currPlayerIdx = 0;
	/// <summary>
	/// Index being previewed; it can differ from currPlayerIdx until the canvas closes.
	/// </summary>
	int viewPlayerIdx = 0;

	protected override void Awake () {
		base.Awake ();
		if (petMng == null) {
			petMng = GameObject.FindObjectOfType<PetManager>();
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
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	PetManager.PET_TYPE GetPetType(){
		if (isDrone) {
			return PetManager.PET_TYPE.DRONE;
		}
		return PetManager.PET_TYPE.TURRET;
	}

	public override void OpenCanvas(){
		base.OpenCanvas ();
		currPlayerIdx = petMng.GetCharacterIndex(GetPetType());
		viewPlayerIdx = currPlayerIdx;
		UpdateInfo ();
	}

	public override void CloseCanvas(){
		if (petMng) {
			GunFire status = petMng.GetCharacterStatus (GetPetType (), viewPlayerIdx);
			if (status) {
				// lvGun above 0 marks an unlocked pet; a locked one is not kept, and -1 is passed
				// in place of its index.
				if (status.lvGun > 0) {
					petMng.SetCharacterIndex(GetPetType (), viewPlayerIdx);
				} else {
					petMng.SpawnNewCharacter(GetPetType (), -1);
				}
			}
		}
		base.CloseCanvas ();
	}

	void UpdateButtons(){
		GunFire status = petMng.GetCharacterStatus (GetPetType (), viewPlayerIdx);
		if (status.lvGun > 0) {
			btnOk.SetActive (false);
		} else {
			btnOk.SetActive (true);
		}
		// The price is shown for locked and unlocked pets alike; only the OK button depends on the
		// level.
		priceText.text = string.Empty + HelperUtil.GetNumberString(status.unlockPrice);
	}

	void UpdateInfo(){
		GunFire status = petMng.GetCharacterStatus (GetPetType (), viewPlayerIdx);
		infoText.text = HelperUtil.GetNumberString ((uint)status.damage) + " / sec.";
		UpdateButtons ();
	}

	void ChangeViewCharacter(int idx){
		petMng.SpawnNewCharacter(GetPetType(), viewPlayerIdx);
		UpdateInfo ();
	}

	public void OnBtnLeft(){
		if (petMng) {
			viewPlayerIdx = petMng.GetNextIndex(GetPetType(), viewPlayerIdx, false);
			ChangeViewCharacter(viewPlayerIdx);
		}
	}

	public void OnBtnRight(){
		if (petMng) {
			viewPlayerIdx = petMng.GetNextIndex(GetPetType(), viewPlayerIdx, true);
			ChangeViewCharacter(viewPlayerIdx);
		}
	}

	public void OnBtnOk(){
		GunFire status = petMng.GetCharacterStatus (GetPetType (), viewPlayerIdx);
		// Gold is checked before anything changes, so a refused purchase leaves level and gold as
		// they were.
		if (gameGold.currGold < status.unlockPrice) {
			msgBox.ShowMessagePopup("Not enough money", 1.5f, false);
			return;
		}
		// Level 1 is set on the status first, so SetCharacterLevel stores 1 and UpdateInfo sees
		// the pet as unlocked.
		status.lvGun = 1;
		gameGold.MinusGold (status.unlockPrice, true);
		// The reduced gold is copied into SavingData before SaveData writes it.
		SavingData.Instance.gold = gameGold.currGold;
		SavingData.CHARACTER_TYPE type = SavingData.CHARACTER_TYPE.TURRET;
		if (isDrone) {
			type = SavingData.CHARACTER_TYPE.DRONE;
		}
		SavingData.Instance.SetCharacterLevel (type, viewPlayerIdx, 1, status.lvGun);
		SavingData.Instance.SaveData ();
		UpdateInfo ();
		AlanlysticBuySignal (viewPlayerIdx);
	}

	void AlanlysticBuySignal(int idx){
		if (isDrone) {
			AnalyticsIntegration.BuyDrone(idx);
		} else {
			AnalyticsIntegration.BuyTurret(idx);
		}
	}
}
