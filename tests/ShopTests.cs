/*
 * Drives the game's shop menus with scripted presses, taps and waits, then checks gold, saved
 * levels, sent events, menu texts and the damage a tap takes off Health. Most tests call Start
 * first, and several then call StopPets. Gold is written straight onto the GameGold component, so
 * each price can be read as the drop in currGold. SavingData.Instance holds what is kept between
 * runs and is read back after purchases, after a Restart and after clearing.
 */
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    /// <summary>
    /// Reads the label named by text under the given row of the MenuPlayer object, so a path such
    /// as "Tap/Button/BtnText" reaches a nested label.
    /// </summary>
    static string RowText(string row, string text)
    {
        return Obj("MenuPlayer").transform.Find(row + "/" + text).GetComponent<UnityEngine.UI.Text>().text;
    }

    [Fact]
    public void CharacterShopUpgradeCountsInTheFight()
    {
        Start();
        StopPets();
        GameGold gold = Get<GameGold>();
        gold.currGold = 1000;
        Vector3 camPos = Camera.main.transform.position;
        // Opening the player menu is expected to switch the game to its menu state, send the show
        // event, stop the camera's Animator and move the camera away from its saved position.
        Run("press UiManager ShowPlayerMenu", "wait 0.5");
        Assert.Equal(GameController.GAME_STATE.GAME_MENU, State);
        Assert.True(Sent("RC1.showPlayerMenu"));
        Assert.False(Camera.main.GetComponent<Animator>().enabled);
        Assert.NotEqual(camPos, Camera.main.transform.position);
        // A fresh Gunner starts at tap level 1 of 100, and a tap at that level deals 20.
        Assert.Equal("Lv. 1 / 100", RowText("Tap", "LvText"));
        Assert.Equal("20", RowText("Tap", "DmgText"));

        // With 1000 gold the upgrade costs 100, leaving 900. The button then shows 110 as the
        // price of the next level.
        Run("press MenuPlayer OnUpgradeTap");
        Assert.Equal(900u, gold.currGold);
        Assert.Equal(2, SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, 0, 1));
        Assert.Equal("Lv. 2 / 100", RowText("Tap", "LvText"));
        Assert.Equal("110", RowText("Tap", "Button/BtnText"));
        // The upgrade event carries the new level under the "level" key, and its name holds the
        // character index and property index.
        Assert.Equal(2, Event("RC1.upgradeChar.idx0.skillType1")["level"]);
        Assert.NotNull(Obj("UpgradeEffect(Clone)"));

        // Only after returning to the game UI is the camera Animator running again. The tap below
        // checks that the tap damage used in the fight is 20.
        Run("press UiManager ShowGameUI", "wait 0.1");
        Assert.True(Camera.main.GetComponent<Animator>().enabled);
        uint before = Health;
        Run("tap");
        Assert.Equal(before - 20, Health);
    }

    [Fact]
    public void UnlockedCharacterIsChosenOnCloseAndALockedOneIsNot()
    {
        Start();
        StopPets();
        GameGold gold = Get<GameGold>();
        gold.currGold = 600;
        // OnBtnRight only previews the next character: the Sniper model appears with its price of
        // 500 and a 20% tap bonus, but closing the menu without buying keeps the Gunner at index
        // 0.
        Run("press UiManager ShowPlayerMenu", "press MenuPlayer OnBtnRight");
        Assert.NotNull(Obj("Sniper(Clone)"));
        Assert.Equal("500", TextOf("PriceText"));
        Assert.Equal("+ 20 %", TextOf("TapBonusText"));
        Run("press UiManager ShowGameUI", "wait 0.1");
        Assert.Equal("Gunner(Clone)", Player.name);
        Assert.Equal(0, SavingData.Instance.playerIdx);

        // Going left and then right again lands back on the Sniper, and OnBtnOk buys it: 600 - 500
        // leaves 100 gold.
        Run("press UiManager ShowPlayerMenu", "press MenuPlayer OnBtnLeft", "press MenuPlayer OnBtnOk");
        Assert.Equal(100u, gold.currGold);
        Assert.True(Sent("RC1.buyChar.idx1"));
        // A newly bought Sniper has skill 3 unlocked and skill 4 still locked.
        Assert.Equal("Unlocked", RowText("Skill3", "LvText"));
        Assert.Equal("Locked", RowText("Skill4", "LvText"));
        Run("press UiManager ShowGameUI", "wait 0.1");
        Assert.Equal("Sniper(Clone)", Player.name);
        Assert.Equal(1, SavingData.Instance.playerIdx);
        // Choosing the Sniper sets the gold bonus to 10, and its tap deals 12 rather than the
        // Gunner's 20.
        Assert.Equal(10, gold.playerGoldBonus);
        uint before = Health;
        Run("tap");
        Assert.Equal(before - 12, Health);
    }

    [Fact]
    public void ShopsRefuseWithoutGoldAndAtTheCap()
    {
        Start();
        GameGold gold = Get<GameGold>();
        // With no gold set, the first tap upgrade is refused and lvTap stays at 1.
        Run("press UiManager ShowPlayerMenu", "press MenuPlayer OnUpgradeTap");
        Assert.Equal("Not enough money", TextOf("MessageText"));
        Assert.Equal(1, Get<PlayerManager>().GetPlayerStatus(0).GetPlayerProperty().lvTap);

        gold.currGold = 1000;
        // With maxLv lowered to 1, a character at level 1 is already at the cap, so both the tap
        // and the skill upgrades are refused. The 1000 gold stays untouched, which shows that a
        // refused upgrade charges nothing.
        Get<PlayerManager>().GetPlayerStatus(0).GetPlayerInfo().maxLv = 1;
        Run("wait 2", "press MenuPlayer OnUpgradeTap");
        Assert.Equal("Max level aready", TextOf("MessageText"));
        Run("wait 2", "press MenuPlayer OnUpgradeSkill 2");
        Assert.Equal("Max level aready", TextOf("MessageText"));
        Assert.Equal(1000u, gold.currGold);

        gold.currGold = 5;
        // With only 5 gold, buying the second drone is refused, and no buy event goes out.
        Run("press UiManager ShowDroneMenu", "press MenuDrone OnBtnRight", "wait 2", "press MenuDrone OnBtnOk");
        Assert.Equal("Not enough money", TextOf("MessageText"));
        Assert.False(Sent("RC1.buyDrone.idx1"));
    }

    [Fact]
    public void TurretShopUnlocksAndKeepsTheNewTurret()
    {
        Start();
        GameGold gold = Get<GameGold>();
        gold.currGold = 10000;
        Run("press UiManager ShowTurretMenu");
        Assert.True(Sent("RC1.showTurretMenu"));
        // Turret 1 fires 3 per second, and previewing turret 2 shows 50,002 per second at a price
        // of 6,259. Buying it from 10000 leaves 3741 gold and saves turret 2 at level 1.
        Assert.Equal("3 / sec.", TextOf("InfoText"));
        Run("press MenuTurret OnBtnRight");
        Assert.NotNull(Obj("Turret2(Clone)"));
        Assert.Equal("50,002 / sec.", TextOf("InfoText"));
        Assert.Equal("6,259", TextOf("PriceText"));
        Run("press MenuTurret OnBtnOk");
        Assert.Equal(3741u, gold.currGold);
        Assert.Equal(1, SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.TURRET, 1, 1));
        Assert.True(Sent("RC1.buyTurret.idx1"));
        // The bought turret stays chosen after the menu closes: turretIdx becomes 1 and its model
        // is still in the scene.
        Run("press UiManager ShowGameUI", "wait 0.1");
        Assert.Equal(1, SavingData.Instance.turretIdx);
        Assert.NotNull(Obj("Turret2(Clone)"));
    }

    [Fact]
    public void ClosingOnALockedPetKeepsTheCurrentOne()
    {
        Start();
        Run("press UiManager ShowDroneMenu", "press MenuDrone OnBtnRight");
        Assert.True(Sent("RC1.showDroneMenu"));
        Assert.NotNull(Obj("Drone2(Clone)"));
        Run("press UiManager ShowGameUI", "wait 0.1");
        Assert.NotNull(Obj("Drone1(Clone)"));
        Assert.Null(Obj("Drone2(Clone)"));
        Assert.DoesNotContain(Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == "OVERKILL!");
        Assert.Equal(0, SavingData.Instance.droneIdx);
    }

    [Fact]
    public void SavedGameSurvivesARestartAndClearingStartsOver()
    {
        Start();
        StopPets();
        Get<GameGold>().currGold = 100000;
        // Buys drone 2 and then steps back left. Next it upgrades the tap, buys skill 4, buys the
        // Sniper, uses skill 3 once and taps three times. These changes must all survive Restart.
        Run("press UiManager ShowDroneMenu", "press MenuDrone OnBtnRight", "press MenuDrone OnBtnOk", "press MenuDrone OnBtnLeft");
        Run("press UiManager ShowPlayerMenu", "press MenuPlayer OnUpgradeTap", "press MenuPlayer OnUpgradeSkill 4", "press MenuPlayer OnBtnRight", "press MenuPlayer OnBtnOk");
        Run("press UiManager ShowGameUI", "press SkillButtonManager OnSkillButton 3", "wait 2", "tap 3");
        uint gold = Get<GameGold>().currGold;

        Restart();
        Assert.Equal(gold, Get<GameGold>().currGold);
        PlayerProperty levels = Get<PlayerManager>().GetPlayerStatus(0).GetPlayerProperty();
        Assert.Equal(2, levels.lvTap);
        Assert.Equal(1, levels.lvSkill4);
        Assert.Equal(1, Get<PetManager>().GetCharacterStatus(PetManager.PET_TYPE.DRONE, 1).lvGun);
        Assert.Equal("Sniper(Clone)", Player.name);
        Assert.Equal(3, SavingData.Instance.tapCount);
        Assert.Equal(1, SavingData.Instance.skillCount);

        // Clearing the saved data puts the gold, the chosen character, the levels and the counters
        // back to their starting values.
        Run("press InGameUI ClearSavedData", "wait 0.1");
        Assert.Equal(0u, Get<GameGold>().currGold);
        Assert.Equal("Gunner(Clone)", Player.name);
        Assert.Equal(1, Get<PlayerManager>().GetPlayerStatus(0).GetPlayerProperty().lvTap);
        Assert.Equal(0, Get<PetManager>().GetCharacterStatus(PetManager.PET_TYPE.DRONE, 1).lvGun);
        Assert.Equal(0, SavingData.Instance.tapCount);
    }

    [Fact]
    public void FreshSaveUnlocksOnlyTheFirstOfEachKind()
    {
        // Read without Start, so only the save's default values are checked: the first of each
        // kind is unlocked at level 1 and the others are at level 0.
        SavingData save = SavingData.Instance;
        Assert.Equal(0u, save.gold);
        Assert.Equal(1, save.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, 0, (int)SavingData.PLAYER_PROPERTY.SKILL3));
        Assert.Equal(0, save.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, 0, (int)SavingData.PLAYER_PROPERTY.SKILL4));
        Assert.Equal(0, save.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, 1, (int)SavingData.PLAYER_PROPERTY.TAP));
        Assert.Equal(1, save.GetCharacterLevel(SavingData.CHARACTER_TYPE.TURRET, 0, 1));
        Assert.Equal(0, save.GetCharacterLevel(SavingData.CHARACTER_TYPE.DRONE, 1, 1));
    }

    [Fact]
    public void StatusGrowsWithLevelAndBonus()
    {
        Start();
        PlayerStatus sniper = Get<PlayerManager>().GetPlayerStatus(1);
        // The Sniper is not bought, so its level is 0 and its plain tap and skill damage is 0.
        // Passing true gives level-1 values instead: 12 for a tap and 55 for skill 1.
        Assert.Equal(0u, sniper.GetTapDamage());
        Assert.Equal(12u, sniper.GetTapDamage(true));
        Assert.Equal(0u, sniper.GetSkillDamage(false, 2));
        Assert.Equal(55u, sniper.GetSkillDamage(true, 1));
        // At lvTap 3 a tap deals 36 (3 × 12), a critical tap deals twice that (72), and the next
        // upgrade costs 170.
        sniper.GetPlayerProperty().lvTap = 3;
        Assert.Equal(36u, sniper.GetTapDamage());
        Assert.Equal(72u, sniper.GetTapCriticalDamage());
        Assert.Equal(170u, sniper.GetTapUpgradePrice());
        Assert.Equal(450u, sniper.GetSkillPrice(3));
    }

    [Fact]
    public void TutorialStepsCompleteOnlyInOrder()
    {
        Start();
        Tutorial tutorial = Get<Tutorial>();
        Get<GameGold>().currGold = 10000;
        // Using skill 3 is expected to move the tutorial to UPGRADE_PLAYER. Upgrading skill 4
        // there does not advance it, because only the tap upgrade completes that step.
        Run("press SkillButtonManager OnSkillButton 3", "wait 2");
        Assert.Equal(Tutorial.STEP.UPGRADE_PLAYER, tutorial.step);
        Run("press UiManager ShowPlayerMenu", "press MenuPlayer OnUpgradeSkill 4");
        Assert.Equal(Tutorial.STEP.UPGRADE_PLAYER, tutorial.step);
        Run("press MenuPlayer OnUpgradeTap");
        Assert.Equal(Tutorial.STEP.UPGRADE_SKILL, tutorial.step);
        Assert.Equal("Now upgrade a skill", TextOf("MessageText"));
        // Upgrading skill 1 on the next character completes UPGRADE_SKILL. It also fires the
        // player's "upgrade" trigger, and using the skill then ends the tutorial.
        Run("press MenuPlayer OnBtnRight", "press MenuPlayer OnUpgradeSkill 1");
        Assert.Equal(Tutorial.STEP.USE_SKILL, tutorial.step);
        Assert.Contains("upgrade", Player.GetComponent<Animator>().triggers);
        Assert.Equal("Skill 1 is ready: use it now", TextOf("MessageText"));
        Run("press UiManager ShowGameUI", "press SkillButtonManager OnSkillButton 3");
        Assert.Equal(Tutorial.STEP.DONE, tutorial.step);
        Assert.Equal("Well done! Keep on shooting", TextOf("MessageText"));
    }
}
