using UnityEngine;

/// <summary>
/// The saved game, kept in PlayerPrefs. A fresh save has the first character, turret and drone
/// unlocked at level 1.
/// </summary>
public class SavingData
{
    public enum CHARACTER_TYPE
    {
        PLAYER,
        TURRET,
        DRONE
    }

    // Save slots of a character: MenuPlayer writes tap to 1 and skills 1 to 7 to 2 to 8.
    public enum PLAYER_PROPERTY
    {
        TAP = 1,
        SKILL1,
        SKILL2,
        SKILL3,
        SKILL4,
        SKILL5,
        SKILL6,
        SKILL7
    }

    static SavingData instance;

    public uint gold;
    public int playerIdx;
    public int turretIdx;
    public int droneIdx;
    public int tapCount;
    public int skillCount;

    public static SavingData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SavingData();
                instance.LoadData();
            }
            return instance;
        }
    }

    void LoadData()
    {
        uint.TryParse(PlayerPrefs.GetString("gold", "0"), out gold);
        playerIdx = PlayerPrefs.GetInt("playerIdx", 0);
        turretIdx = PlayerPrefs.GetInt("turretIdx", 0);
        droneIdx = PlayerPrefs.GetInt("droneIdx", 0);
        tapCount = PlayerPrefs.GetInt("tapCount", 0);
        skillCount = PlayerPrefs.GetInt("skillCount", 0);
    }

    public void SaveData()
    {
        PlayerPrefs.SetString("gold", gold.ToString());
        PlayerPrefs.SetInt("playerIdx", playerIdx);
        PlayerPrefs.SetInt("turretIdx", turretIdx);
        PlayerPrefs.SetInt("droneIdx", droneIdx);
        PlayerPrefs.SetInt("tapCount", tapCount);
        PlayerPrefs.SetInt("skillCount", skillCount);
        PlayerPrefs.Save();
    }

    public void SaveGold()
    {
        PlayerPrefs.SetString("gold", gold.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Forgets the saved game; the next load is a fresh save.
    /// </summary>
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        instance = null;
    }

    public void AddTapCount(int count)
    {
        tapCount += count;
        PlayerPrefs.SetInt("tapCount", tapCount);
    }

    public void AddSkillCount(int count)
    {
        skillCount += count;
        PlayerPrefs.SetInt("skillCount", skillCount);
    }

    string LevelKey(CHARACTER_TYPE type, int idx, int slot)
    {
        return "lv." + type + "." + idx + "." + slot;
    }

    public void SetCharacterLevel(CHARACTER_TYPE type, int idx, int slot, int lv)
    {
        PlayerPrefs.SetInt(LevelKey(type, idx, slot), lv);
    }

    /// <summary>
    /// Unsaved levels are 0, but for the first of each kind: the character's tap and skills 1 to 3
    /// and slot 1 of the first turret and drone start at 1.
    /// </summary>
    public int GetCharacterLevel(CHARACTER_TYPE type, int idx, int slot)
    {
        int maxStartSlot = (type == CHARACTER_TYPE.PLAYER) ? (int)PLAYER_PROPERTY.SKILL3 : 1;
        int startLv = (idx == 0 && slot <= maxStartSlot) ? 1 : 0;
        return PlayerPrefs.GetInt(LevelKey(type, idx, slot), startLv);
    }
}
