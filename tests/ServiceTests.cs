/*
 * Checks the game's support services: the notice popup, ads, analytics, tap-speed reports, the
 * object pool, scene helpers, stat curves and gold bonuses. Ad outcomes are steered through
 * Advertisement.hasAds and Advertisement.result, which the base constructor sets to ready and
 * finished. Analytics results are read back from Analytics.events as ordered pairs of name and
 * parameters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

public class ServiceTests : Play
{
    /// <summary>
    /// Records which ad callback was invoked so the test can assert the outcome.
    /// </summary>
    class RecordingCallback : AdResultCallback
    {
        public string result;
        public override void OnAdSuccess() { result = "success"; }
        public override void OnAdSkipped() { result = "skipped"; }
        public override void OnAdFailed() { result = "failed"; }
    }

    [Fact]
    public void NoticeShowsAfterASecondAndPopupGrowsHoldsAndShrinks()
    {
        Start();
        MessagePopup popup = Get<MessagePopup>();
        Transform t = popup.transform;
        // At 0.8 s the popup is still at zero scale, and by 0.94 s it has partly grown.
        Run("wait 0.8");
        Assert.Equal(Vector3.zero, t.localScale);
        Run("wait 0.14");
        Assert.InRange(t.localScale.x, 0.1f, 0.9f);
        Assert.Equal("Tap Tap Shot", popup.msgText.text);
        Assert.True(popup.imgWarn.enabled);
        Assert.False(popup.imgBlock.enabled);
        // The popup holds full size, then shrinks back to zero about 3.2 s after the test's first
        // wait.
        Run("wait 1.5");
        Assert.Equal(Vector3.one, t.localScale);
        Run("wait 0.66");
        Assert.InRange(t.localScale.x, 0.1f, 0.9f);
        Run("wait 0.1");
        Assert.Equal(Vector3.zero, t.localScale);
    }

    [Fact]
    public void AdsReportTheirResultOrThatNoneIsReady()
    {
        Start();
        var callback = Obj("AdsIntegration").AddComponent<RecordingCallback>();
        Get<AdsIntegration>().resultCallback = callback;
        // With an ad ready and a finished result, a reward ad sends adShow and adSuccess and
        // reports success to the callback.
        Run("press AdsIntegration ShowRewardAd");
        Assert.True(Sent("RC1.adShow"));
        Assert.True(Sent("RC1.adSuccess"));
        Assert.Equal("Ad success", TextOf("AdsDebugText"));
        Assert.Equal("success", callback.result);

        Advertisement.result = ShowResult.Skipped;
        Run("press AdsIntegration ShowRewardAd");
        Assert.Equal("Ad skipped", TextOf("AdsDebugText"));
        Assert.Equal("skipped", callback.result);

        // With no ad ready, the popup ad still counts an adShow, which makes three in all, and
        // shows the not-ready text.
        Advertisement.hasAds = false;
        Run("press AdsIntegration ShowPopupAd");
        Assert.Equal("Ad not ready!", TextOf("AdsDebugText"));
        Assert.Equal(3, Analytics.events.Count(e => e.Key == "RC1.adShow"));
    }

    [Fact]
    public void EveryAnalyticsEventReachesTheServiceWithItsParameters()
    {
        AnalyticsIntegration.BuyCharacter(1);
        AnalyticsIntegration.UpgradeCharacter(2, 1, 5);
        AnalyticsIntegration.BuyTurret(3);
        AnalyticsIntegration.BuyDrone(4);
        AnalyticsIntegration.UnlockEnemy(5);
        AnalyticsIntegration.UseSkill(6);
        AnalyticsIntegration.GainGold(100, 7);
        AnalyticsIntegration.UpdateTps(8);
        AnalyticsIntegration.UpdateAvgTps(1.5f, 3);
        AnalyticsIntegration.AdShow();
        AnalyticsIntegration.AdSuccess();
        AnalyticsIntegration.AdFailed();
        AnalyticsIntegration.AdSkipped();
        AnalyticsIntegration.ShowPlayerMenu();
        AnalyticsIntegration.ShowTurretMenu();
        AnalyticsIntegration.ShowDroneMenu();
        // Event names must arrive in call order, and the index and skill type are part of the name
        // itself.
        Assert.Equal(new[]
        {
            "RC1.buyChar.idx1", "RC1.upgradeChar.idx2.skillType1", "RC1.buyTurret.idx3", "RC1.buyDrone.idx4",
            "RC1.unlockEnemy.idx5", "RC1.useSkill.idx6", "RC1.gainGold", "RC1.tps", "RC1.avgtps", "RC1.adShow",
            "RC1.adSuccess", "RC1.adFailed", "RC1.adSkipped", "RC1.showPlayerMenu", "RC1.showTurretMenu", "RC1.showDroneMenu"
        }, Analytics.events.Select(e => e.Key));
        Assert.Equal(5, Event("RC1.upgradeChar.idx2.skillType1")["level"]);
        Assert.Equal(4, Event("RC1.buyDrone.idx4")["index"]);
        Assert.Equal(100, Event("RC1.gainGold")["current"]);
        Assert.Equal(7, Event("RC1.gainGold")["gain"]);
        Assert.Equal(8f, Event("RC1.tps")["max"]);
        Assert.Equal(3f, Event("RC1.avgtps")["valid"]);
        // avgtps carries no cnt parameter, while adShow carries cnt 1.
        Assert.False(Event("RC1.avgtps").ContainsKey("cnt"));
        Assert.Equal(1, Event("RC1.adShow")["cnt"]);
    }

    [Fact]
    public void TapSpeedReportsTheBestAndTheAverages()
    {
        Start();
        StopPets();
        // During skill 1's slow motion, 5 taps fall in one second and 3 in the next. A single tps
        // event must report the best second, 5.
        Run("press SkillButtonManager OnSkillButton 1", "wait 0.4", "tap 5", "wait 1", "tap 3", "wait 1");
        Assert.Equal(5f, Assert.Single(Analytics.events, e => e.Key == "RC1.tps").Value["max"]);
        Run("wait 8");
        var avg = Event("RC1.avgtps");
        // For these 8 taps the averages come out as total 0.8 and valid 4.
        Assert.Equal(0.8f, (float)avg["total"], 3);
        Assert.Equal(4f, (float)avg["valid"], 3);
    }

    [Fact]
    public void PoolHandsOutCopiesByNameAndTakesThemBack()
    {
        Start();
        ObjectPool pool = ObjectPool.instance;
        // With true, only two CriticalEffect copies are handed out and the third request gets
        // null. With false, a copy is still returned by name, while an unknown name gives null.
        GameObject a = pool.GetObjectForType("CriticalEffect", true);
        Assert.NotNull(pool.GetObjectForType("CriticalEffect", true));
        Assert.Null(pool.GetObjectForType("CriticalEffect", true));
        Assert.Equal("CriticalEffect", pool.GetObjectForType("CriticalEffect", false).name);
        Assert.Null(pool.GetObjectForType("Unknown", false));
        // Pooling deactivates the copy and makes it the next one handed out.
        pool.PoolObject(a);
        Assert.False(a.activeSelf);
        Assert.Same(a, pool.GetObjectForType("CriticalEffect", true));

        pool.PoolObject(a);
        // ShowCriticalEffect takes the pooled copy, places it at the displayer and has deactivated
        // it again within 0.6 s.
        Get<EffectDisplayer>().ShowCriticalEffect();
        Assert.True(a.activeSelf);
        Assert.Equal(Get<EffectDisplayer>().transform.position, a.transform.position);
        Run("wait 0.6");
        Assert.False(a.activeSelf);
    }

    [Fact]
    public void SceneHelpersFaceFollowAndLoop()
    {
        Start();
        Transform info = Target.transform.Find("Info");
        Vector3 toCamera = (Camera.main.transform.position - info.position).normalized;
        // A dot product above 0.99 means the Info label faces the camera within about 8 degrees.
        Assert.True(Vector3.Dot(info.forward, toCamera) > 0.99f);

        Transform player = Player.transform;
        Transform shadow = player.Find("Shadow");
        // The shadow follows the player in x and z at a fixed height of 0.05.
        Assert.Equal(player.position.x, shadow.position.x, 3);
        Assert.Equal(0.05f, shadow.position.y, 3);
        Assert.Equal(player.position.z, shadow.position.z, 3);

        Transform background = Obj("Background").transform;
        Run("wait 9.8");
        // The background is at z 50 near ten seconds and at z 60 near twenty.
        Assert.Equal(50f, background.position.z, 0);
        Run("wait 10.1");
        Assert.Equal(60f, background.position.z, 0);

        Get<PlayerAnim>().Move();
        Assert.Equal("move", Player.GetComponent<Animator>().triggers.Last());
    }

    [Fact]
    public void StatCurvesRunFromTheirMinimumToTheirMaximum()
    {
        Start();
        EnemyStatCalculator enemy = Get<EnemyStatCalculator>();
        // Each curve is pinned at its lowest and highest level. For example, enemy health runs
        // from 50 at level 1 to 60000000 at level 50.
        Assert.Equal(50u, enemy.GetEnemyHealth(1));
        Assert.Equal(60000000u, enemy.GetEnemyHealth(50));
        Assert.Equal(2u, enemy.GetEnemyScore(1));
        Assert.Equal(5000u, enemy.GetEnemyScore(50));
        PetStatCalculator pet = Get<PetStatCalculator>();
        Assert.Equal(3u, pet.GetDroneDmg(1));
        Assert.Equal(200000u, pet.GetDroneDmg(3));
        Assert.Equal(50005u, pet.GetDronePrice(2));
        Assert.Equal(3u, pet.GetTurretDmg(1));
        Assert.Equal(25007u, pet.GetTurretPrice(3));
        Assert.Equal(100000u, pet.GetTurretPrice(5));
    }

    [Fact]
    public void GoldBonusesAreSummedPercentages()
    {
        Start();
        GameGold gold = Get<GameGold>();
        gold.playerGoldBonus = 10;
        gold.comboGoldBonus = 15;
        // The bonuses add as percentages, 10 + 15 = 25 %, so 200 gold becomes 250.
        gold.AddGold(200, false);
        Assert.Equal(250u, gold.currGold);
        Assert.Equal("25%", TextOf("GoldBonusText"));
        Assert.Equal("250", TextOf("GoldText"));
        // With true the 3 is added without the bonus, giving 253.
        gold.AddGold(3, true);
        Assert.Equal(253u, gold.currGold);
        // Taking 300 from 253 must leave the saved gold at 253.
        gold.MinusGold(300, true);
        Assert.Equal(253u, SavingData.Instance.gold);
    }
}
