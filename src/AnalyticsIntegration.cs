/*
 * Static helpers that each send one Unity Analytics custom event, built from a name starting with
 * "RC1." and a parameter dictionary created fresh on every call. Most events carry a "cnt" of 1,
 * and some also add an index, level or amount. Item events fold the index, and for upgrades the
 * skill type, into the event name itself, so each index produces a separately named event. No
 * state is kept between calls, and as static methods they need no instance in the scene.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic; // for Dictionary 

/* Unity analytics class */  
public class AnalyticsIntegration : MonoBehaviour
{
    void Start()
    {
    }

    // 1. Character FSM System
    public static void BuyCharacter(int idx)
    {
        // For idx 3 the name is "RC1.buyChar.idx3".
        string eventName = "RC1.buyChar.idx" + idx;
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        Analytics.CustomEvent(eventName, @params);
    }

    public static void UpgradeCharacter(int idx, int skillType, int lv)
    {
        // For idx 2 and skillType 1 the name is "RC1.upgradeChar.idx2.skillType1". The level goes
        // in a parameter rather than the name, so one character and skill pair stays a single
        // event across levels.
        string eventName = "RC1.upgradeChar.idx" + idx + ".skillType" + skillType;
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        @params.Add("level", lv);
        Analytics.CustomEvent(eventName, @params);
    }

    // 2. Turret FSM System
    public static void BuyTurret(int idx)
    {
        string eventName = "RC1.buyTurret.idx" + idx;
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        Analytics.CustomEvent(eventName, @params);
    }

    // 3. Drone FSM System
    public static void BuyDrone(int idx)
    {
        string eventName = "RC1.buyDrone.idx" + idx;
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        // Unlike BuyCharacter and BuyTurret, the index is sent both in the name and as a
        // parameter.
        @params.Add("index", idx); 
        Analytics.CustomEvent(eventName, @params);
    }

    // 4. Enemy FSM System
    public static void UnlockEnemy(int idx)
    {
        string eventName = "RC1.unlockEnemy.idx" + idx;
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        @params.Add("index", idx);
        Analytics.CustomEvent(eventName, @params);
    }

    // 5. Skill FSM System
    public static void UseSkill(int idx)
    {
        string eventName = "RC1.useSkill.idx" + idx;
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        @params.Add("index", idx);
        Analytics.CustomEvent(eventName, @params);
    }

    // 6. Game Controller System
    public static void GainGold(int current, int gain)
    {
        // A single fixed event name, so the amounts travel only as parameters.
        string eventName = "RC1.gainGold";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        @params.Add("current", current); // attached to a parameter of the custom event 
        @params.Add("gain", gain);
        Analytics.CustomEvent(eventName, @params);
    }

    // 7. Tap Analyzer System
    public static void UpdateTps(float maxtps)
    {
        string eventName = "RC1.tps";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        @params.Add("max", maxtps);
        Analytics.CustomEvent(eventName, @params);
    }

    /// <summary>
    /// The only event here without a "cnt" parameter; it sends the two floats exactly as given.
    /// </summary>
    public static void UpdateAvgTps(float total, float valid)
    {
        string eventName = "RC1.avgtps";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("total", total);
        @params.Add("valid", valid);
        Analytics.CustomEvent(eventName, @params);
    }

    // 8. Ads System
    public static void AdShow()
    {
        // AdsIntegration calls AdShow before every show attempt, even when the ad then turns out
        // not ready. It calls one of the three result events once per rewarded outcome.
        string eventName = "RC1.adShow";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        Analytics.CustomEvent(eventName, @params);
    }

    public static void AdSuccess()
    {
        string eventName = "RC1.adSuccess";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        Analytics.CustomEvent(eventName, @params);
    }

    public static void AdFailed()
    {
        string eventName = "RC1.adFailed";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        Analytics.CustomEvent(eventName, @params);
    }

    public static void AdSkipped()
    {
        string eventName = "RC1.adSkipped";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        Analytics.CustomEvent(eventName, @params);
    }

    // 9-1. UI Events : Tab Click
    public static void ShowPlayerMenu()
    {
        // Menu tab events carry only the count.
        string eventName = "RC1.showPlayerMenu";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        Analytics.CustomEvent(eventName, @params);
    }

    public static void ShowTurretMenu()
    {
        string eventName = "RC1.showTurretMenu";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        Analytics.CustomEvent(eventName, @params);
    }

    public static void ShowDroneMenu()
    {
        string eventName = "RC1.showDroneMenu";
        Dictionary<string, object> @params = new Dictionary<string, object>();
        @params.Add("cnt", 1);
        Analytics.CustomEvent(eventName, @params);
    }
}
