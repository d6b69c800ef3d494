using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Bonus values are plain integers; their units are not set here.
    /// </summary>
    public int tapBonus = 0;
    public int skillBonus = 0;
    public int goldBonus = 0;

    public int maxLv = 100;

    public int unlockPrice = 100;
    public int upgradePrice = 100;
    /// <summary>
    /// Gap added to the upgrade price per step, as the name suggests; PlayerStatus.GetTapUpgradePrice applies it.
    /// </summary>
    public int upgradePriceGap = 10;

    // Use this for initialization
    void Start()
    {

    }
}
