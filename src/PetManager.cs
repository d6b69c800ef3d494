/*
 * Loads the saved drone and turret choices and levels, hands each GunFire array to its own
 * CharacterManager, then writes damage and unlock price from PetStatCalculator onto the active
 * pet's GunFire. Start does this once. Afterwards the public methods route by PET_TYPE to the
 * matching manager, and SetCharacterIndex saves both selections. The level passed to the
 * calculator is always the slot index plus one.
 */
using UnityEngine;

public class PetManager : MonoBehaviour
{
    public GunFire[] dorons;
    public GunFire[] turrets;

    private CharacterManager<GunFire> droneMng;
    private CharacterManager<GunFire> turretMng;

    private PetStatCalculator statCalculator;
    /// <summary>
    /// A negative value, such as the default -1, makes Start use the saved index; a non-negative
    /// value set in the Inspector is kept.
    /// </summary>
    public int droneIndex = -1;
    public int turretIndex = -1;

    public PetManager()
    {
        droneMng = new CharacterManager<GunFire>();
        turretMng = new CharacterManager<GunFire>();
    }

    // Use this for initialization
    void Start()
    {
        if (droneIndex < 0)
        {
            droneIndex = SavingData.Instance.droneIdx;
        }
        if (turretIndex < 0)
        {
            turretIndex = SavingData.Instance.turretIdx;
        }

        for (int i = 0; i < dorons.Length; i++)
        {
            // Only lvGun is filled from saved data here; damage and price are written later by
            // SetStats.
            dorons[i].lvGun = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.DRONE, i, 1);
        }
        for (int i = 0; i < turrets.Length; i++)
        {
            turrets[i].lvGun = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.TURRET, i, 1);
        }

        // drone
        droneMng.SetItems(dorons);
        droneMng.characterIndex = droneIndex;
        // SetTags returns the object whose GunFire gets the stats; SetStats returns early on a
        // null result.
        GameObject goPetDrone = droneMng.SetTags("Pet2Position", "PetDrone");

        // The level given is the index plus one, so slot 0 uses level 1 of the calculator
        // formulas.
        SetStats(PET_TYPE.DRONE, goPetDrone, droneIndex + 1);

        // turret
        turretMng.SetItems(turrets);
        turretMng.characterIndex = turretIndex;

        GameObject goPetTurret = turretMng.SetTags("Pet1Position", "PetTurret");
        SetStats(PET_TYPE.TURRET, goPetTurret, turretIndex + 1);
    }

    #region Interface...
    public enum PET_TYPE
    {
        TURRET,
        DRONE
    }

    /// <summary>
    /// Searched for in the scene only on first use and cached after that; FindObjectOfType yields
    /// null when no PetStatCalculator exists.
    /// </summary>
    PetStatCalculator GetStatCalculator()
    {
        if(statCalculator == null)
        {
            statCalculator = FindObjectOfType<PetStatCalculator>();
        }
        return statCalculator;
    }

    CharacterManager<GunFire> GetManager(PET_TYPE type)
    {
        switch(type)
        {
            case PET_TYPE.DRONE:
                return droneMng;
            case PET_TYPE.TURRET:
                return turretMng;
        }
        return null;
    }

    void SetGunFireStat(PET_TYPE type, ref GunFire gunFire, int lv)
    {
        switch (type)
        {
            case PET_TYPE.DRONE:
                gunFire.damage = GetStatCalculator().GetDroneDmg(lv);
                gunFire.unlockPrice = GetStatCalculator().GetDronePrice(lv);
                break;
            case PET_TYPE.TURRET:
                gunFire.damage = GetStatCalculator().GetTurretDmg(lv);
                gunFire.unlockPrice = GetStatCalculator().GetTurretPrice(lv);
                break;
        }
    }


    void SetStats(PET_TYPE type, GameObject go, int lv)
    {
        if (go == null)
            return;
        
        var gunFire = go.GetComponent<GunFire>();
        SetGunFireStat(type, ref gunFire, lv);

    }

    public void SpawnNewCharacter(PET_TYPE type, int idx)
    {
        // The manager may change idx through ref, and the stats then use the adjusted value.
        GameObject go = GetManager(type).SpawnNewCharacter(ref idx);
        SetStats(type, go, idx + 1);
    }

    public int GetNextIndex(PET_TYPE type, int current, bool forward = true)
    {
        return GetManager(type).GetNextIndex(current, forward);
    }

    public GameObject GetCharacterObject(PET_TYPE type, int idx)
    {
        return GetManager(type).GetCharacterObject(idx);
    }

    public GunFire GetCharacterStatus(PET_TYPE type, int idx)
    {
        GunFire gunFire = GetManager(type).GetCharacterStatus(idx);
        // Stats are recomputed on every query from idx+1. A drone at idx 1 is level 2, which gives
        // damage 100001 and price 50005 with the calculator's field values.
        SetGunFireStat(type, ref gunFire, idx + 1);
        return gunFire;
    }

    public void SetCharacterIndex(PET_TYPE type, int idx)
    {
        GetManager(type).characterIndex = idx;
        // Both indices are copied back, not just the changed one, and then saved together.
        SavingData.Instance.turretIdx = GetManager(PET_TYPE.TURRET).characterIndex;
        SavingData.Instance.droneIdx = GetManager(PET_TYPE.DRONE).characterIndex;
        SavingData.Instance.SaveData();
    }
    public int GetCharacterIndex(PET_TYPE type)
    {
        return GetManager(type).characterIndex;
    }
    #endregion
}
