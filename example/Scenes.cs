// The host's part: builds in code the objects that the game's two scenes would hold, with blank
// placeholder art (empty objects), and registers them with the engine stand-in by name.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The button object that carries each press, by "object method [number]": a press
    /// works only while its button shows.</summary>
    public static readonly Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();

    /// <summary>
    /// These names must match the ones that Program and the "load" command pass to
    /// Application.LoadLevel; "StageInGame" is the one loaded at start.
    /// </summary>
    public static void Register()
    {
        StandIn.RegisterScene("StageInGame", BuildStageInGame);
        StandIn.RegisterScene("Showcase", BuildShowcase);
    }

    /// <summary>
    /// A null parent leaves the object at the root, and a null tag leaves its tag as it is.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>
    /// Always a root object, placed in world coordinates.
    /// </summary>
    static GameObject MakeAt(string name, float x, float y, float z, string tag = null)
    {
        GameObject go = Make(name, null, tag);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static Text MakeText(string name, Transform parent, string tag = null)
    {
        return Make(name, parent, tag).AddComponent<Text>();
    }

    static void BuildStageInGame()
    {
        Buttons.Clear();
        GameObject prefabs = Make("Prefabs");
        // Made inactive at once, so every object parented to p below is hidden and serves as a
        // template that components copy with Instantiate, such as DamageDisplayer's text and
        // EnemyCandidateQueue's enemies.
        prefabs.SetActive(false);
        Transform p = prefabs.transform;

        GameObject cam = MakeAt("Main Camera", 0, 5, -10, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        var camRotate = cam.AddComponent<ShowcaseCamRotate>();
        // The camera's look-at target is a root object at the origin, tagged PlayerPosition, just
        // as the two pet positions below are tagged with their names.
        camRotate.lookAtTarget = Make("PlayerPosition", null, "PlayerPosition");
        MakeAt("Pet1Position", -2, 0, 0, "Pet1Position");
        MakeAt("Pet2Position", 2, 2, 0, "Pet2Position");
        // Five marker objects share the point (0, 1, 10), and each is tagged with its own name.
        foreach (string tag in new[] { "HitEffectPosition", "DeathEffectPosition", "HitEffectPositionDummy", "DeathEffectPositionDummy", "AttackEffectPosition" })
            MakeAt(tag, 0, 1, 10, tag);

        // In-game UI
        GameObject ui = Make("InGameUI", null, "InGameUI");
        var ingameUI = ui.AddComponent<InGameUI>();
        ingameUI.enemyHealth = Make("EnemyHealth", ui.transform);
        ingameUI.enemyHealthSlider = ingameUI.enemyHealth.AddComponent<Slider>();
        ingameUI.enemyHealthText = MakeText("EnemyHealthText", ingameUI.enemyHealth.transform);
        ingameUI.comboTimmer = Make("ComboTimmer", ui.transform);
        ingameUI.comboTimmerSlider = ingameUI.comboTimmer.AddComponent<Slider>();
        ingameUI.comboText = MakeText("ComboText", ui.transform);
        ingameUI.comboTextAni = ingameUI.comboText.gameObject.AddComponent<Animator>();
        ingameUI.enemyNameText = MakeText("EnemyNameText", ui.transform);
        ingameUI.comboLeftText = MakeText("ComboLeftText", ui.transform);
        // InGameUI does not hold this text; it becomes the first of GameGold's gold texts below,
        // next to the shop's.
        Text goldText = MakeText("GoldText", ui.transform);

        GameObject hud = Make("SkillHUD");
        // Nothing here keeps a reference to these two; they carry tags instead.
        MakeText("StackDamageText", hud.transform, "StackDamageText");
        Make("StackDamageIcon", hud.transform, "StackDamageIcon").AddComponent<Image>();

        GameObject goGold = Make("GameGold", null, "GameGold");
        var gameGold = goGold.AddComponent<GameGold>();
        gameGold.goldBonusText = MakeText("GoldBonusText", goGold.transform);
        gameGold.goldBonusText.gameObject.AddComponent<Animator>();

        var ui3d = Make("InGame3DUI").AddComponent<InGame3DUI>();
        ui3d.enemyHealth = Make("EnemyHealth3D", ui3d.transform);
        ui3d.enemyHealthGuague = ui3d.enemyHealth.AddComponent<Image>();
        ui3d.enemyHealthText = MakeText("EnemyHealth3DText", ui3d.enemyHealth.transform);
        ui3d.enemyNameText = MakeText("EnemyName3DText", ui3d.enemyHealth.transform);
        ui3d.enemyHealthTimmer = Make("BossTimmer", ui3d.enemyHealth.transform).AddComponent<Image>();
        ui3d.enemyWeakPointButton = Make("WeakPointButton", ui3d.transform);
        // While WeakPointButton is inactive in the hierarchy, "press InGame3DUI AttackWeakPoint"
        // is refused.
        Buttons["InGame3DUI AttackWeakPoint"] = ui3d.enemyWeakPointButton;

        // Unlike the other objects, this one is built with a RectTransform from the start.
        var popupObj = new GameObject("MessagePopup", typeof(RectTransform));
        var popup = popupObj.AddComponent<MessagePopup>();
        popup.msgText = MakeText("MessageText", popupObj.transform);
        popup.imgBlock = Make("MessageBlock", popupObj.transform).AddComponent<Image>();
        popup.imgWarn = Make("MessageWarn", popupObj.transform).AddComponent<Image>();

        // Shops
        var menuPlayer = Make("MenuPlayer").AddComponent<MenuPlayer>();
        Transform mp = menuPlayer.transform;
        // The shop gets the same ShowcaseCamRotate that sits on the main camera.
        menuPlayer.showcase = camRotate;
        menuPlayer.btnOk = Make("BtnOk", mp);
        Buttons["MenuPlayer OnBtnOk"] = menuPlayer.btnOk;
        menuPlayer.priceText = MakeText("PriceText", menuPlayer.btnOk.transform);
        menuPlayer.tapBonusText = MakeText("TapBonusText", mp);
        menuPlayer.skillBonusText = MakeText("SkillBonusText", mp);
        menuPlayer.goldBonusText = MakeText("GoldBonusText", mp);
        menuPlayer.upgradeEffect = Make("UpgradeEffect", p);
        menuPlayer.skillContents = new GameObject[8];
        // Row 0 is "Tap" and rows 1 to 7 are "Skill1" to "Skill7", each with level, damage and
        // button texts; for i = 3 the button key is "MenuPlayer OnUpgradeSkill 3", matching "press
        // MenuPlayer OnUpgradeSkill 3". skillContents keeps the rows at the same indices.
        for (int i = 0; i < 8; i++)
        {
            GameObject row = Make(i == 0 ? "Tap" : "Skill" + i, mp);
            MakeText("LvText", row.transform);
            MakeText("DmgText", row.transform);
            GameObject button = Make("Button", row.transform);
            MakeText("BtnText", button.transform);
            Buttons[i == 0 ? "MenuPlayer OnUpgradeTap" : "MenuPlayer OnUpgradeSkill " + i] = button;
            menuPlayer.skillContents[i] = row;
        }
        Text shopGoldText = MakeText("ShopGoldText", mp);
        // GameGold receives both gold labels, the in-game one and the shop's.
        gameGold.goldTexts = new[] { goldText, shopGoldText };

        // The same builder makes both pet shops, which differ only in isDrone.
        MenuPet menuTurret = MakeMenuPet("MenuTurret", false);
        MenuPet menuDrone = MakeMenuPet("MenuDrone", true);

        // UiManager is handed the game UI and all three shops.
        var uiMng = Make("UiManager", null, "UiManager").AddComponent<UiManager>();
        uiMng.ingameUI = ingameUI;
        uiMng.menuPlayer = menuPlayer;
        uiMng.menuTurret = menuTurret;
        uiMng.menuDrone = menuDrone;

        GameObject gc = Make("GameController");
        gc.AddComponent<GameController>();
        gc.AddComponent<ComboManager>();
        Make("EnemyStatCalculator").AddComponent<EnemyStatCalculator>();
        Make("PetStatCalculator").AddComponent<PetStatCalculator>();

        // Enemies
        var queue = Make("EnemyCandidateQueue").AddComponent<EnemyCandidateQueue>();
        // The array order is the unlock order: EnemyCandidateQueue picks at random among the first
        // unlockedCount kinds, so at its start value of 1 only Scout appears.
        queue.enemies = new[] { MakeEnemy("Scout", p), MakeEnemy("Walker", p), MakeEnemy("Tank", p) };
        var enemyList = Make("EnemyList").AddComponent<EnemyList>();
        enemyList.positionCount = 5;
        // Two rows along z, from 10 to 50 and from 60 to 100, given as start and end pairs.
        enemyList.enemyPositions = new[]
        {
            MakeAt("Row1Start", 0, 0, 10).transform, MakeAt("Row1End", 0, 0, 50).transform,
            MakeAt("Row2Start", 0, 0, 60).transform, MakeAt("Row2End", 0, 0, 100).transform
        };

        // Characters and pets
        var playerMng = Make("PlayerManager").AddComponent<PlayerManager>();
        // The arguments are the tap, skill and gold bonus percentages, then the unlock price and
        // the upgrade price. With PlayerStatus's 10 damage per tap level, a Sniper at tap level 1
        // deals 1 × 10 × (100 + 20) / 100 = 12, and the Gunner deals 10.
        playerMng.players = new[]
        {
            MakeCharacter("Gunner", p, 0, 0, 0, 100, 100),
            MakeCharacter("Sniper", p, 20, 10, 10, 500, 150)
        };
        var petMng = Make("PetManager").AddComponent<PetManager>();
        // Two of each pet, auto-firing with fireRate 1 and tagged by kind.
        petMng.turrets = new[] { MakeGun("Turret1", p, "PetTurret", 1), MakeGun("Turret2", p, "PetTurret", 1) };
        petMng.dorons = new[] { MakeGun("Drone1", p, "PetDrone", 1), MakeGun("Drone2", p, "PetDrone", 1) };

        var cutScene = Make("CutSceneManager").AddComponent<CutSceneManager>();
        cutScene.levelUpPresentmentCanvas = Make("LevelUpCanvas", p);
        cutScene.enemyAttackEff = Make("EnemyAttackEffect", p);
        // A root object at (0, 1, -1), outside the hidden prefabs.
        cutScene.enemyAttackEffPos = MakeAt("EnemyAttackEffectPosition", 0, 1, -1).transform;

        var damageDisplayer = Make("DamageDisplayer").AddComponent<DamageDisplayer>();
        // DamageDisplayer copies this hidden text for each number and reparents the copy under
        // itself.
        damageDisplayer.textPrefab = MakeText("DamageText", p);
        Make("EffectDisplayer").AddComponent<EffectDisplayer>();
        var pool = Make("ObjectPool").AddComponent<ObjectPool>();
        // The prefab names match EffectDisplayer's default effect names, and amountToBuffer lines
        // up with them by index: 2 CriticalEffect, 4 GunFireEffect and 2 SingleGunFireEffect.
        pool.objectPrefabs = new[] { Make("CriticalEffect", p), Make("GunFireEffect", p), Make("SingleGunFireEffect", p) };
        pool.amountToBuffer = new[] { 2, 4, 2 };

        Make("NoticeNotifier").AddComponent<NoticeNotifier>();
        Make("ClickInput").AddComponent<ClickInput>();
        Make("ClickInputReceiver").AddComponent<ClickInputReceiver>();
        Make("TapAnalyzer").AddComponent<TapAnalyzer>();
        Make("Tutorial").AddComponent<Tutorial>();
        Make("SkillButtonManager", ui.transform).AddComponent<SkillButtonManager>();
        var ads = Make("AdsIntegration").AddComponent<AdsIntegration>();
        ads.debugText = MakeText("AdsDebugText", ads.transform);
        Make("AnalyticsIntegration").AddComponent<AnalyticsIntegration>();
        var background = MakeAt("Background", 0, 0, 60).AddComponent<InfinityMove>();
        background.dir = new Vector3(0, 0, -1);
        background.maxDist = 20;
        // Created only when none exists, so reloading this scene does not add a second one.
        if (Object.FindObjectOfType<WP8NativePreviewBackButton>() == null)
            WP8NativePreviewBackButton.Create();

        // These are deactivated only after all the wiring, so the scene opens with the three shops
        // hidden and presses on their buttons refused until a shop shows.
        menuPlayer.gameObject.SetActive(false);
        menuTurret.gameObject.SetActive(false);
        menuDrone.gameObject.SetActive(false);
    }

    /// <summary>
    /// Registers the OK button under the menu's name, for example "MenuDrone OnBtnOk".
    /// </summary>
    static MenuPet MakeMenuPet(string name, bool isDrone)
    {
        var menu = Make(name).AddComponent<MenuPet>();
        menu.isDrone = isDrone;
        menu.btnOk = Make("BtnOk", menu.transform);
        Buttons[name + " OnBtnOk"] = menu.btnOk;
        menu.infoText = MakeText("InfoText", menu.transform);
        menu.priceText = MakeText("PriceText", menu.transform);
        return menu;
    }

    /// <summary>
    /// Gives the gun one muzzle child named "Muzzle" and turns autoFire on, which MakeCharacter
    /// does not set for the character's own gun.
    /// </summary>
    static GunFire MakeGun(string name, Transform parent, string tag, float fireRate)
    {
        GameObject go = Make(name, parent, tag);
        var gun = go.AddComponent<GunFire>();
        gun.autoFire = true;
        gun.fireRate = fireRate;
        gun.muzzleEffectPlace = new[] { Make("Muzzle", go.transform) };
        return gun;
    }

    /// <summary>
    /// The character is tagged Player and made under parent. Its attack and skill effects and skill
    /// drones are also made under parent, as siblings rather than children of the character, while
    /// the muzzles, jet effect, drone place and shadow are its children.
    /// </summary>
    static PlayerStatus MakeCharacter(string name, Transform parent, int tapBonus, int skillBonus, int goldBonus, int unlockPrice, int upgradePrice)
    {
        GameObject go = Make(name, parent, "Player");
        var status = go.AddComponent<PlayerStatus>();
        go.AddComponent<PlayerProperty>();
        var info = go.AddComponent<PlayerInfo>();
        info.tapBonus = tapBonus;
        info.skillBonus = skillBonus;
        info.goldBonus = goldBonus;
        info.unlockPrice = unlockPrice;
        info.upgradePrice = upgradePrice;
        go.AddComponent<Animator>();
        go.AddComponent<PlayerAnim>();
        var move = go.AddComponent<PlayerMove>();
        move.jetEff = Make("JetEffect", go.transform);
        move.jetEff.SetActive(false);
        var gun = go.AddComponent<GunFire>();
        gun.muzzleEffectPlace = new[] { Make("Muzzle1", go.transform), Make("Muzzle2", go.transform) };
        var attackEff = go.AddComponent<AttackEffectController>();
        attackEff.attackEffects = new[] { Make("AttackEffect1", parent), Make("AttackEffect2", parent) };
        var skill = go.AddComponent<PlayerSkill>();
        skill.playerGunFire = gun;
        skill.droneParent = Make("DronePlace", go.transform).transform;
        skill.Skill1Effect = Make("Skill1Effect", parent);
        skill.Skill3Effect = Make("Skill3Effect", parent);
        skill.skill5Effect = Make("Skill5Effect", parent);
        skill.skill6Effect = Make("Skill6Effect", parent);
        skill.skill4Drone = MakeSkillDrone("Skill4Drone", parent, 4);
        skill.skill7Drone = MakeSkillDrone("Skill7Drone", parent, 7);
        Make("Shadow", go.transform).AddComponent<ForcePositionAdjust>();
        return status;
    }

    /// <summary>
    /// Skill drones use fireRate 2 and are untagged; GunFireSkillDamage keeps the skill number, 4
    /// or 7 from MakeCharacter.
    /// </summary>
    static GameObject MakeSkillDrone(string name, Transform parent, int skill)
    {
        GunFire gun = MakeGun(name, parent, "Untagged", 2);
        gun.gameObject.AddComponent<GunFireSkillDamage>().skillIndex = skill;
        return gun.gameObject;
    }

    /// <summary>
    /// The kind's name doubles as enemyName, and its hit and death effects are made under parent
    /// with names such as "ScoutHitEffect". The Info child carries the billboard and the name and
    /// reward texts.
    /// </summary>
    static GameObject MakeEnemy(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        var health = go.AddComponent<EnemyHealth>();
        health.enemyName = name;
        health.hitEffect = Make(name + "HitEffect", parent);
        health.deathEffect = Make(name + "DeathEffect", parent);
        go.AddComponent<Animator>();
        go.AddComponent<EnemyWeakPoint>().weakpts = new[] { Make("WeakPoint1", go.transform).transform, Make("WeakPoint2", go.transform).transform };
        GameObject info = Make("Info", go.transform);
        info.AddComponent<Billboard>();
        health.infoUi = info.AddComponent<EnemyInfoUi>();
        health.infoUi.nameText = MakeText("NameText", info.transform);
        health.infoUi.goldText = MakeText("RewardText", info.transform);
        return go;
    }

    static void BuildShowcase()
    {
        GameObject character = Make("Character");
        character.AddComponent<StandardLocomotionControlScript>();
        // No Animator is added here; animator is whatever GetComponent finds on the character once
        // the locomotion script is in place.
        Animator animator = character.GetComponent<Animator>();
        animator.Play("Idle.idle");

        var orbit = MakeAt("Orbit", 5, 0, 0).AddComponent<Rotate>();
        orbit.Target = character.transform;
        // Two ChangeRotate objects share the orbit and the step of 5: "SpeedUp" with Substract
        // false and "SpeedDown" with it true.
        foreach (bool substract in new[] { false, true })
        {
            var change = Make(substract ? "SpeedDown" : "SpeedUp").AddComponent<ChangeRotate>();
            change.RotateObject = orbit;
            change.RotationAdditive = 5;
            change.Substract = substract;
        }

        var legacy = Make("PlayWave").AddComponent<PlayAnimLegacy>();
        legacy.Char = Make("LegacyCharacter").AddComponent<Animation>();
        legacy.CharAnim = "Wave";
        string[] labels = { "Punch", "Kick" };
        // "AnimPunch" gets AnimCode 1 and "AnimKick" gets 2, each labelled by a GUIText that
        // "look" lists.
        for (int i = 0; i < labels.Length; i++)
        {
            GameObject button = Make("Anim" + labels[i]);
            var mecanim = button.AddComponent<PlayAnimMecanim>();
            mecanim._animator = animator;
            mecanim.AnimCode = i + 1;
            mecanim.AnimText = button.AddComponent<GUIText>();
            mecanim.AnimText.text = labels[i];
        }

        var weapons = Make("SwitchWeapon").AddComponent<SwitchWeapon>();
        weapons.weapon1 = Make("Weapon1", character.transform);
        weapons.weapon2 = Make("Weapon2", character.transform);
        weapons.weaponButton = Make("WeaponButton").AddComponent<GUITexture>();
        // The two textures differ only by name, which "look WeaponButton" prints for the texture
        // that the GUITexture holds.
        weapons.button1 = new Texture { name = "WeaponButton1" };
        weapons.button2 = new Texture { name = "WeaponButton2" };
    }
}
