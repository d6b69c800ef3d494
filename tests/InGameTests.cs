/*
 * Plays the in-game scene through the shared Play helpers and checks combat rules by asserting on
 * enemy health, gold, analytics events, UI texts and game state. Most tests start the scene and
 * call StopPets so that only their own taps and skills change Health. They drive the game with
 * typed lines such as tap, wait and press, and read results back through Target, Health and State.
 * Several tests set gameState by hand to show that taps or pet fire are ignored outside
 * GAME_INGAME. Skill tests call Toughen first so the target survives the hits being measured.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InGameTests : Play
{
    [Fact]
    public void TapShootsTheTargetOnlyInGame()
    {
        Start();
        // Pets fire on their own, so they are stopped to keep the health change down to the single
        // tap under test.
        StopPets();
        uint before = Health;
        Run("tap");
        // One tap is expected to take exactly 10 health from the target.
        Assert.Equal(before - 10, Health);
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.name == "DamageText(Clone)" && t.text == "10");
        // Either of two attack effects may appear for a tap, so the check accepts both.
        Assert.True(Obj("AttackEffect1(Clone)") || Obj("AttackEffect2(Clone)"));
        Assert.NotNull(Obj("GunFireEffect"));
        Assert.Equal(1, SavingData.Instance.tapCount);

        // Outside GAME_INGAME the same tap must change neither the enemy's health nor the saved
        // tap count.
        Get<GameController>().gameState = GameController.GAME_STATE.GAME_MENU;
        Run("tap");
        Assert.Equal(before - 10, Health);
        Assert.Equal(1, SavingData.Instance.tapCount);
    }

    [Fact]
    public void KillPaysGoldAndTheNextEnemyBecomesTheTarget()
    {
        Start();
        StopPets();
        EnemyHealth first = Target;
        float playerZ = Player.transform.position.z;
        KillTarget();
        // A destroyed Unity object compares equal to null through the overloaded operator, so this
        // checks that the enemy was destroyed, not that a reference was cleared.
        Assert.True(first == null);
        // The first kill's 2 gold must show in three places: GameGold, the saved "gold" string and
        // the gain parameter of the gainGold event.
        Assert.Equal(2u, Get<GameGold>().currGold);
        Assert.Equal("2", PlayerPrefs.GetString("gold"));
        Assert.Equal(2, Event("RC1.gainGold")["gain"]);
        Assert.Equal("X1", TextOf("ComboText"));

        // Target now resolves to a new EnemyHealth. The name text, damage display and move
        // triggers must all have moved on to it.
        EnemyHealth next = Target;
        Assert.Same(Get<EnemyList>().activeEnemy, next.gameObject);
        Assert.Equal(next.enemyName, TextOf("EnemyNameText"));
        Assert.Equal(next.transform.position, Get<DamageDisplayer>().transform.position);
        Assert.Contains("move", Camera.main.GetComponent<Animator>().triggers);
        Assert.Contains("move", Player.GetComponent<Animator>().triggers);
        Assert.NotNull(Obj("JetEffect"));
        // After a second of movement the player has advanced along z towards the new target.
        Run("wait 1");
        Assert.True(Player.transform.position.z > playerZ);
    }

    [Fact]
    public void ComboEndsAfterNineSecondsWithoutAKill()
    {
        Start();
        StopPets();
        KillTarget();
        InGameUI ui = Get<InGameUI>();
        Assert.True(ui.comboTimmer.activeSelf);
        // A maximum of 9000 against the nine-second limit in the test's name puts the slider in
        // milliseconds.
        Assert.Equal(9000f, ui.comboTimmerSlider.maxValue);
        Run("wait 8.5");
        // At about 8.5 s roughly 500 remain, hence the range 1 to 1000, and the combo bonus of 10
        // still applies.
        Assert.InRange(ui.comboTimmerSlider.value, 1f, 1000f);
        Assert.Equal(10, Get<GameGold>().comboGoldBonus);
        // Another 0.6 s passes the nine-second mark, which clears the combo text, the bonus and
        // the timer.
        Run("wait 0.6");
        Assert.Equal("", TextOf("ComboText"));
        Assert.Equal(0, Get<GameGold>().comboGoldBonus);
        Assert.False(ui.comboTimmer.activeSelf);
    }

    [Fact]
    public void BossKilledInTimeUnlocksAKindAndTheNextRowComes()
    {
        Start();
        StopPets();
        // Four kills bring up the boss, which is the last enemy EnemyList created for the row.
        for (int i = 0; i < 4; i++) KillTarget();
        Assert.Same(Get<EnemyList>().GetLastCreatedEnemy(), Target.gameObject);
        Run("wait 1");
        Image timer = Get<InGame3DUI>().enemyHealthTimmer;
        Assert.True(timer.enabled);
        // One second in, a fill near 0.9 fits the ten-second limit used in the out-of-time test,
        // since 1 of 10 seconds is gone.
        Assert.InRange(timer.fillAmount, 0.85f, 0.95f);

        KillTarget();
        // Killing the boss in time unlocks enemy index 1, which raises unlockedCount to 2 and
        // enters a cutscene with a level-up canvas.
        Assert.True(Sent("RC1.unlockEnemy.idx1"));
        Assert.Equal(2, Get<EnemyCandidateQueue>().unlockedCount);
        Assert.NotNull(Obj("LevelUpCanvas(Clone)"));
        Assert.Equal(GameController.GAME_STATE.Game_CUTSCENE, State);
        // Leaving through the player menu and back returns play to GAME_INGAME. The new row then
        // stands at z 60 with level-2 enemies.
        Run("press UiManager ShowPlayerMenu", "wait 3", "press UiManager ShowGameUI");
        Assert.Equal(GameController.GAME_STATE.GAME_INGAME, State);
        Assert.Equal(60f, Target.transform.position.z, 3);
        Assert.Equal(2, Target.level);
        Run("tap");
        Assert.True(Get<InGameUI>().enemyHealth.activeSelf);
    }

    [Fact]
    public void BossOutOfTimeAttacksAndTheRowComesAgain()
    {
        Start();
        StopPets();
        for (int i = 0; i < 4; i++) KillTarget();
        GameObject boss = Target.gameObject;
        // Waiting 10.1 s lets the boss timer run out. The game enters a cutscene and the boss
        // plays its attack state.
        Run("wait 10.1");
        Assert.Equal(GameController.GAME_STATE.Game_CUTSCENE, State);
        Assert.Equal(Animator.StringToHash("attack"), StateHash(boss));
        // Three seconds later the boss is gone and an attack effect shows. Play resumes with a
        // fresh row at x 0, and no enemy is unlocked.
        Run("wait 3");
        Assert.True(boss == null);
        Assert.NotNull(Obj("EnemyAttackEffect(Clone)"));
        Assert.Equal(GameController.GAME_STATE.GAME_INGAME, State);
        Assert.Equal(0f, Target.transform.position.x, 3);
        Assert.Equal(1, Get<EnemyCandidateQueue>().unlockedCount);
        Assert.False(Sent("RC1.unlockEnemy.idx1"));
    }

    [Fact]
    public void OverkillOnlyWhenOneHitTakesTheWholeHealth()
    {
        Start();
        StopPets();
        GameController game = Get<GameController>();
        // This leaves one point, so the following 10-point hit kills without being a single
        // whole-health hit, and no OVERKILL text may appear.
        game.Attack(Health - 1, false, false);
        game.Attack(10, false, false);
        Assert.DoesNotContain(Object.FindObjectsOfType<Text>(), t => t.text == "OVERKILL!");
        // Health now belongs to the next target, so this one hit equals its whole health, and that
        // is what shows OVERKILL.
        game.Attack(Health, false, false);
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.text == "OVERKILL!");
    }

    [Fact]
    public void SkillButtonDealsTheSkillAndCountsIt()
    {
        Start();
        StopPets();
        Toughen();
        uint before = Health;
        // Skill 2 is expected to deal 100. After 2.5 s the player is in the Skill2 state and
        // isSkillDoing has been cleared.
        Run("press SkillButtonManager OnSkillButton 2", "wait 2.5");
        Assert.Equal(before - 100, Health);
        Assert.Equal(Animator.StringToHash("Skill2"), StateHash(Player));
        Assert.True(Sent("RC1.useSkill.idx2"));
        Assert.Equal(1, SavingData.Instance.skillCount);
        Assert.False(Player.GetComponent<PlayerSkill>().isSkillDoing);
    }

    [Fact]
    public void SkillOneStacksTheSlowMotionTapsIntoTenHits()
    {
        Start();
        StopPets();
        Toughen();
        uint before = Health;
        // About 0.35 s after skill 1 starts, time runs at 0.3 and taps are stacked rather than
        // applied.
        Run("press SkillButtonManager OnSkillButton 1", "wait 0.35");
        Assert.Equal(0.3f, Time.timeScale);
        // Three taps stack to 150, which is 50 each, five times a normal tap, while health stays
        // untouched.
        Run("tap 3");
        Assert.Equal("150", TextOf("StackDamageText"));
        Assert.Equal(before, Health);
        // Once the slow motion is over, the time scale is back to 1 and the stacked 150 has been
        // dealt.
        Run("wait 5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(before - 150, Health);
    }

    [Fact]
    public void OneSkillAtATimeAndCancelOrAShopFreesTheLock()
    {
        Start();
        StopPets();
        Toughen();
        // Skill 7 is started and then cancelled through CancelAllSkills on the Gunner clone, which
        // must release the one-skill lock.
        Run("press SkillButtonManager OnSkillButton 7", "press Gunner(Clone) CancelAllSkills");
        // At 4.6 s skill 1 is still running, so skill 3 must be refused and send no useSkill
        // event.
        Run("press SkillButtonManager OnSkillButton 1", "wait 4.6", "press SkillButtonManager OnSkillButton 3");
        Assert.False(Sent("RC1.useSkill.idx3"));
        // Opening the player menu in the middle of skill 1 must also end it: time scale returns to
        // 1 and the stack text is hidden.
        Run("wait 1", "press SkillButtonManager OnSkillButton 1", "wait 0.35", "press UiManager ShowPlayerMenu", "press UiManager ShowGameUI");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Obj("StackDamageText").GetComponent<Text>().enabled);
        uint before = Health;
        Run("press SkillButtonManager OnSkillButton 3", "wait 2");
        Assert.True(Sent("RC1.useSkill.idx3"));
        Assert.Equal(before - 150, Health);
    }

    [Fact]
    public void EffectSkillsHitOnceAndDroneSkillsFireWithTheSkillDamage()
    {
        Start();
        StopPets();
        Toughen();
        PlayerProperty levels = Player.GetComponent<PlayerProperty>();
        levels.lvSkill5 = levels.lvSkill6 = levels.lvSkill7 = 1;
        uint before = Health;
        Run("press SkillButtonManager OnSkillButton 5", "wait 0.5");
        Assert.NotNull(Obj("Skill5Effect(Clone)"));
        // Skill 5 deals 250 in one hit. Skill 6 then adds 300, for a total of 550.
        Assert.Equal(before - 250, Health);
        Run("press SkillButtonManager OnSkillButton 6", "wait 0.5");
        Assert.Equal(before - 550, Health);

        Run("press SkillButtonManager OnSkillButton 7", "wait 0.1");
        GameObject drone = Obj("Skill7Drone(Clone)");
        Assert.Same(Player.transform.Find("DronePlace"), drone.transform.parent);
        // The drone carries 350 damage while a 175 number appears on screen. By 2.5 s later the
        // drone has been removed.
        Assert.Equal(350u, drone.GetComponent<GunFire>().damage);
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.text == "175");
        Run("wait 2.5");
        Assert.Null(Obj("Skill7Drone(Clone)"));
    }

    [Fact]
    public void WeakPointShowsEverySevenSecondsAndHitsFiveTimesAsCritical()
    {
        Start();
        StopPets();
        Toughen();
        GameObject button = Get<InGame3DUI>().enemyWeakPointButton;
        // The weak point stays hidden until just past seven seconds, shows for about three
        // seconds, and then hides again.
        Run("wait 6.8");
        Assert.False(button.activeSelf);
        Run("wait 0.4");
        Assert.True(button.activeSelf);
        Run("wait 3");
        Assert.False(button.activeSelf);
        // Seven more seconds bring it up again so that it can be pressed.
        Run("wait 7");
        uint before = Health;
        Run("press InGame3DUI AttackWeakPoint");
        // A weak-point hit deals 50, five times a normal tap. It hides the button and shows a
        // number with red 1 and green 0.
        Assert.Equal(before - 50, Health);
        Assert.False(button.activeSelf);
        Assert.NotNull(Obj("CriticalEffect"));
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.text == "50" && t.color.r == 1 && t.color.g == 0);
    }

    [Fact]
    public void PetsStandAtTheirPlacesAndFireOnlyInGame()
    {
        Start();
        Toughen();
        Assert.Equal(Obj("Pet1Position").transform.position, Obj("Turret1(Clone)").transform.position);
        Assert.Equal(Obj("Pet2Position").transform.position, Obj("Drone1(Clone)").transform.position);
        uint before = Health;
        Run("wait 2");
        // Two seconds of pet fire must take at least 6 health.
        Assert.True(before - Health >= 6);
        Get<GameController>().gameState = GameController.GAME_STATE.GAME_MENU;
        before = Health;
        Run("wait 2");
        Assert.Equal(before, Health);

        // Damage below the fire rate is still dealt per second, half a point a shot.
        foreach (GunFire gun in Object.FindObjectsOfType<GunFire>())
        {
            gun.damage = 1;
            gun.fireRate = 2;
        }
        Get<GameController>().gameState = GameController.GAME_STATE.GAME_INGAME;
        Run("wait 1");
        before = Health;
        Run("wait 2");
        // With damage 1 per second on every GunFire, 2 seconds taking 4 fits two pets firing.
        Assert.Equal(before - 4, Health);
    }

    [Fact]
    public void UnlockCinematicHidesTheUiAndGivesPlayBack()
    {
        Start();
        StopPets();
        uint before = Health;
        // UnlockNewEnemy switches to GAME_UNLOCK and removes InGameUI. The tap sent now must not
        // count, since only the later tap takes 10.
        Run("press GameController UnlockNewEnemy", "tap");
        Assert.Equal(GameController.GAME_STATE.GAME_UNLOCK, State);
        Assert.Null(Obj("InGameUI"));
        Assert.Contains("unlockNewEnemy", Camera.main.GetComponent<Animator>().triggers);
        // The cinematic is still running at 7.1 s and over by 7.4 s, after which a tap works
        // again.
        Run("wait 7.1");
        Assert.Equal(GameController.GAME_STATE.GAME_UNLOCK, State);
        Run("wait 0.3", "tap");
        Assert.Equal(GameController.GAME_STATE.GAME_INGAME, State);
        Assert.NotNull(Obj("InGameUI"));
        Assert.Equal(before - 10, Health);
    }

    [Fact]
    public void RowIndicesWrapBothWays()
    {
        Start();
        EnemyList list = Get<EnemyList>();
        // Row positions alternate: after the first row, NextPositionIndex gives 1 and then 0.
        Assert.Equal(1, list.NextPositionIndex());
        Assert.Equal(0, list.NextPositionIndex());
        PlayerManager players = Get<PlayerManager>();
        // GetNextIndex wraps at both ends: forward from 1 gives 0 and backward from 0 gives 1.
        Assert.Equal(0, players.GetNextIndex(1, true));
        Assert.Equal(1, players.GetNextIndex(0, false));
        Assert.Equal(1, Get<PetManager>().GetNextIndex(PetManager.PET_TYPE.DRONE, 0, false));
    }
}
