/*
 * Tracks a combo: each AddCombo raises the count, refills the timer to comboTimeMax and sets the
 * GameGold combo bonus to ten per combo step. The timer runs only while GameController is in the
 * in-game state, and on expiry the count and bonus reset. Count and timer are pushed to InGameUI,
 * the timer in milliseconds.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour
{
    public float comboTimeMax = 9.0f;
    public int comboCountForUnlock = 5;

    float comboTimeLeft;
    int comboCount;

    InGameUI ingameUI;
    InGame3DUI ingame3DUI;

    public GameController gameCtrl;
    public GameGold gameGold;

	void Start ()
	{
        // Without an object tagged InGameUI, ingameUI stays null and every UI update below is
        // skipped.
        if (ingameUI == null && GameObject.FindGameObjectWithTag("InGameUI"))
            ingameUI = GameObject.FindGameObjectWithTag("InGameUI").GetComponent<InGameUI>();
        if (ingame3DUI == null)
            ingame3DUI = FindObjectOfType<InGame3DUI>();

        if (gameCtrl == null)
            gameCtrl = FindObjectOfType<GameController>();

        if(gameGold == null)
            gameGold = FindObjectOfType<GameGold>();
    }

	void Update ()
	{
        // gameCtrl must be found at Start. Outside GAME_INGAME, for example the Game_CUTSCENE
        // state CutSceneManager sets, the timer freezes and the UI is not refreshed.
        if (gameCtrl.gameState != GameController.GAME_STATE.GAME_INGAME)
            return;
        UpdateComboTimmer();
    }

    // Update Combo 
    void UpdateComboTimmer()
    {
        if(comboTimeLeft > 0)
        {
            comboTimeLeft -= Time.deltaTime;
            if(comboTimeLeft <= 0)
            {
                // Combo Timeout
                comboCount = 0;
                if(ingameUI)
                    ingameUI.SetCombo(comboCount, comboCountForUnlock);
                if (gameGold)
                    gameGold.comboGoldBonus = 0;
            }
        }
        if (ingameUI)
            ingameUI.SetComboTimmer((int)(comboTimeLeft * 1000), (int)(comboTimeMax * 1000));
    }

    // external call
    public void AddCombo(ref bool haveToUnlock)
    {
        int prevComboCount = comboCount;

        // Update comboCount
        comboCount++;
        if (ingameUI)
            ingameUI.SetCombo(comboCount, comboCountForUnlock);

        // Update comboTime
        comboTimeLeft = comboTimeMax;
        if (ingameUI)
            ingameUI.SetComboTimmer((int)(comboTimeLeft * 1000), (int)(comboTimeMax * 1000));

        // Combo Gold Bonus
        haveToUnlock = CheckUnlock(prevComboCount); // ref value
        if (gameGold)
            gameGold.comboGoldBonus = comboCount * 10;

        if (haveToUnlock)
        {
            // Setting the timer to 0 keeps Update from treating this as a timeout, so the UI and
            // gold bonus stay as last set.
            comboCount = 0;
            comboTimeLeft = 0.0f;
        }
    }

    // Check Unlock Combo
    bool CheckUnlock(int prevComboCount)
    {
        return false;
    }
}
