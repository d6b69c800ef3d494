/*
 * Holds the player's gold, shows it on every enabled gold label, and can write it back to the
 * saved data. Added gold is raised by the sum of the player and combo bonus percentages, which
 * also drive a bonus popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameGold : MonoBehaviour
{
    /// <summary>
    /// A negative value loads the saved gold at Start; zero or more overrides it.
    /// </summary>
    public int startGold = -1;
    public uint currGold;

    public Text[] goldTexts;

    public int playerGoldBonus;
    public int comboGoldBonus;

    public Text goldBonusText;
    public Animator goldBonusAni;

    // Use this for initialization
    void Start()
    {
        if (startGold < 0)
        {
            currGold = SavingData.Instance.gold;
        }
        else
        {
            currGold = (uint)startGold;
        }
        RefreshText();

        goldBonusText.gameObject.SetActive(false);
    }
    public void AddGold(uint gold, bool saveDataFlag)
    {
        float tempBonus = (playerGoldBonus + comboGoldBonus) / 100.0f;

        // Bonuses are whole percentages summed: 200 gold with 10 and 15 percent gives 0.25, adding
        // 50 for 250; the fractional part of the bonus is dropped.
        uint addGold = (uint)((float)(gold) * tempBonus);
        gold += addGold;

        currGold += gold;
        RefreshText();
        GoldBonusAnimation();

        if (saveDataFlag)
        {
            SavingData.Instance.gold = currGold;
            SavingData.Instance.SaveGold();
        }
    }

    public void MinusGold(uint gold, bool saveDataFlag)
    {
        // A charge larger than the balance leaves the balance unchanged.
        if (gold <= currGold)
        {
            currGold -= gold;
        }
        RefreshText();
        if (saveDataFlag)
        {
            SavingData.Instance.gold = currGold;
            SavingData.Instance.SaveGold();
        }
    }
    public void RefreshText()
    {
        foreach (Text goldText in goldTexts)
        {
            if (goldText && goldText.enabled)
            {
                goldText.text = HelperUtil.GetNumberString(currGold);
            }
        }
    }
    void GoldBonusAnimation()
    {
        int totalBonusPercent = playerGoldBonus + comboGoldBonus;
        // The popup appears only for a positive total bonus.
        if(goldBonusText!=null && totalBonusPercent>0)
        {
            goldBonusText.gameObject.SetActive(true);
            goldBonusText.text = string.Empty + totalBonusPercent + "%";

            if(goldBonusAni==null)
            {
                goldBonusAni = goldBonusText.gameObject.GetComponent<Animator>();
            }
            if(goldBonusAni)
            {
                goldBonusAni.Play("GoldBounus");
            }
        }
    }
	
}
