using UnityEngine;

/// <summary>
/// A character's damage and prices, from its levels (PlayerProperty) and its info (PlayerInfo).
/// The next flag asks for the value one level up, as the shop shows it.
/// </summary>
public class PlayerStatus : MonoBehaviour
{
    public uint tapDamagePerLv = 10;
    public uint skillDamagePerLv = 50;
    public uint criticalPercent = 200;

    PlayerProperty property;
    PlayerInfo info;

    void Start()
    {
        // The character that is spawned brings its gold bonus into play.
        GameGold gameGold = FindObjectOfType<GameGold>();
        if (gameGold)
        {
            gameGold.playerGoldBonus = GetPlayerInfo().goldBonus;
        }
    }

    public PlayerProperty GetPlayerProperty()
    {
        if (property == null)
        {
            property = GetComponent<PlayerProperty>();
        }
        return property;
    }

    public PlayerInfo GetPlayerInfo()
    {
        if (info == null)
        {
            info = GetComponent<PlayerInfo>();
        }
        return info;
    }

    public int GetMaxLevel()
    {
        return GetPlayerInfo().maxLv;
    }

    int GetSkillLevel(int skill)
    {
        PlayerProperty prop = GetPlayerProperty();
        switch (skill)
        {
            case 1: return prop.lvSkill1;
            case 2: return prop.lvSkill2;
            case 3: return prop.lvSkill3;
            case 4: return prop.lvSkill4;
            case 5: return prop.lvSkill5;
            case 6: return prop.lvSkill6;
            case 7: return prop.lvSkill7;
        }
        return 0;
    }

    // Level 0 is locked and deals nothing; the bonus is a percentage on top.
    uint GetDamage(int lv, bool next, uint perLv, int bonusPercent)
    {
        if (next)
        {
            lv++;
        }
        if (lv <= 0)
        {
            return 0;
        }
        return (uint)lv * perLv * (uint)(100 + bonusPercent) / 100;
    }

    public uint GetTapDamage(bool next = false)
    {
        return GetDamage(GetPlayerProperty().lvTap, next, tapDamagePerLv, GetPlayerInfo().tapBonus);
    }

    public uint GetTapCriticalDamage()
    {
        return GetTapDamage() * criticalPercent / 100;
    }

    /// <summary>
    /// A skill's damage grows with its level and its number.
    /// </summary>
    public uint GetSkillDamage(bool next, int skill)
    {
        return GetDamage(GetSkillLevel(skill), next, skillDamagePerLv * (uint)skill, GetPlayerInfo().skillBonus);
    }

    public uint GetTapUpgradePrice()
    {
        int lv = GetPlayerProperty().lvTap;
        return (uint)(GetPlayerInfo().upgradePrice + GetPlayerInfo().upgradePriceGap * (lv > 1 ? lv - 1 : 0));
    }

    public uint GetSkillPrice(int skill)
    {
        return (uint)(GetPlayerInfo().upgradePrice * skill);
    }
}
