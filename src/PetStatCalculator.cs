/*
 * Maps a pet level to damage and unlock price by interpolating between a minimum and a maximum
 * along a power curve. Drones and turrets each have their own set of constants. PetManager calls
 * the four getters with the slot index plus one.
 */
using UnityEngine;

public class PetStatCalculator : MonoBehaviour
{
    public PetStatCalculator()
    {
    }

    // Use this for initialization
    void Start()
    {

    }


    /// <summary>
    /// At this level xx reaches 1 and the getter returns its Max value. Nothing clamps the level,
    /// so higher levels, like the 20 and 30 in DoTest, give results above Max.
    /// </summary>
    int droneMaxLv = 3;  // 최대 레벨
    uint droneDmgMin = 3;  // 최소 데미지
    uint droneDmgMax = 200000;  // 최대 데미지

    float droneDmgConst1 = 1.0f; // 데미지 증가율 상수
    float droneDmgConst2 = 1.0f;

    uint dronePriceMin = 10;
    uint dronePriceMax = 100000;

    float dronePriceConst1 = 1.0f;
    float dronePriceConst2 = 1.0f;



    int turretMaxLv = 5;  // 최대 레벨
    uint turretDmgMin = 3;  // 최소 데미지
    uint turretDmgMax = 200000;  // 최대 데미지

    float turretDmgConst1 = 1.0f; // 데미지 증가율 상수
    float turretDmgConst2 = 1.0f;

    uint turretPriceMin = 10;
    uint turretPriceMax = 100000;

    float turretPriceConst1 = 2.0f;
    float turretPriceConst2 = 1.0f;


    public uint GetDroneDmg(int lv)
    {
        // xx runs from 0 at level 1 to 1 at maxLv. Drone level 2 gives xx 0.5, so damage is 199997
        // * 0.5 + 3 = 100001.5, truncated by the uint cast to 100001.
        float xx = (float)(lv - 1) / (droneMaxLv - 1);
        return (uint)(((float)(droneDmgMax - droneDmgMin) * Mathf.Pow(xx, droneDmgConst1) + droneDmgMin) * droneDmgConst2);
    }

    public uint GetDronePrice(int lv)
    {
        float xx = (float)(lv - 1) / (droneMaxLv - 1);
        return (uint)(((float)(dronePriceMax - dronePriceMin) * Mathf.Pow(xx, dronePriceConst1) + dronePriceMin) * dronePriceConst2);
    }

    public uint GetTurretDmg(int lv)
    {
        float xx = (float)(lv - 1) / (turretMaxLv - 1);
        return (uint)(((float)(turretDmgMax - turretDmgMin) * Mathf.Pow(xx, turretDmgConst1) + turretDmgMin) * turretDmgConst2);
    }

    public uint GetTurretPrice(int lv)
    {
        float xx = (float)(lv - 1) / (turretMaxLv - 1);
        // With an exponent of 2 the turret price rises slowly at first. Level 3 gives xx 0.5,
        // squared 0.25, so 99990 * 0.25 + 10 = 25007.5, cast to 25007.
        return (uint)(((float)(turretPriceMax - turretPriceMin) * Mathf.Pow(xx, turretPriceConst1) + turretPriceMin) * turretPriceConst2);
    }


    void DoTest()
    {
        int lv = 1;
        Debug.Log("LV " + lv + " => drone dmg: " + GetDroneDmg(lv) + " price : " + GetDronePrice(lv) + "   turret dmg : " + GetTurretDmg(lv) + " price : " + GetTurretPrice(lv));
        lv = 2;
        Debug.Log("LV " + lv + " => drone dmg: " + GetDroneDmg(lv) + " price : " + GetDronePrice(lv) + "   turret dmg : " + GetTurretDmg(lv) + " price : " + GetTurretPrice(lv));
        lv = 20;
        Debug.Log("LV " + lv + " => drone dmg: " + GetDroneDmg(lv) + " price : " + GetDronePrice(lv) + "   turret dmg : " + GetTurretDmg(lv) + " price : " + GetTurretPrice(lv));
        lv = 30;
        Debug.Log("LV " + lv + " => drone dmg: " + GetDroneDmg(lv) + " price : " + GetDronePrice(lv) + "   turret dmg : " + GetTurretDmg(lv) + " price : " + GetTurretPrice(lv));

    }

}
