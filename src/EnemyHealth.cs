using UnityEngine;

/// <summary>
/// An enemy's health and gold at its level. The killing hit pays the gold, takes the enemy out of
/// the scene and brings the next one.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public string enemyName = "Enemy";
    public int level = 1;
    public EnemyInfoUi infoUi;
    public GameObject hitEffect;
    public GameObject deathEffect;

    uint health;
    uint maxHealth;
    uint gold;
    bool isDead;
    EnemyHealthTimmer timmer = new EnemyHealthTimmer();

    GameController gameCtrl;
    InGameUI ingameUI;
    InGame3DUI ingame3DUI;

    void Awake()
    {
        gameCtrl = FindObjectOfType<GameController>();
        ingameUI = FindObjectOfType<InGameUI>();
        ingame3DUI = FindObjectOfType<InGame3DUI>();
    }

    void Update()
    {
        // The boss time only runs in the in-game state, as the combo time does.
        if (gameCtrl.gameState == GameController.GAME_STATE.GAME_INGAME)
        {
            timmer.UpdateTimmer(Time.deltaTime, gameObject, ingame3DUI, gameCtrl);
        }
    }

    public void ResetEnemy()
    {
        EnemyStatCalculator calculator = FindObjectOfType<EnemyStatCalculator>();
        maxHealth = calculator.GetEnemyHealth(level);
        health = maxHealth;
        gold = calculator.GetEnemyScore(level);
        isDead = false;
        ShowHealth();
        if (infoUi)
        {
            infoUi.SetInfo(enemyName, gold);
        }
    }

    void ShowHealth()
    {
        // A row made while the game UI is hidden finds it once it shows again.
        if (ingameUI == null)
        {
            ingameUI = FindObjectOfType<InGameUI>();
        }
        if (ingameUI)
        {
            ingameUI.SetEnemyHealth(health, maxHealth);
        }
        if (ingame3DUI)
        {
            ingame3DUI.SetEnemyHealth(health, maxHealth);
        }
    }

    public void TakeDamage(uint damage, Vector3 hitEffPos, Vector3 deathEffPos, ref bool isDestroyed, bool reaction, ref bool isOverkill)
    {
        if (isDead)
            return;

        Animator anim = GetComponent<Animator>();
        if (reaction && anim)
        {
            anim.Play("hit");
        }
        if (hitEffect)
        {
            Instantiate(hitEffect, hitEffPos, Quaternion.identity);
        }

        if (damage < health)
        {
            health -= damage;
            ShowHealth();
            return;
        }

        // An overkill is a single hit worth the whole health.
        isOverkill = damage >= maxHealth;
        health = 0;
        isDead = true;
        isDestroyed = true;
        timmer.useTimmer = false;
        ShowHealth();

        GameGold gameGold = FindObjectOfType<GameGold>();
        if (gameGold)
        {
            gameGold.AddGold(gold, true);
            AnalyticsIntegration.GainGold((int)gameGold.currGold, (int)gold);
        }
        if (deathEffect)
        {
            Instantiate(deathEffect, deathEffPos, Quaternion.identity);
        }
        Destroy(gameObject);
        gameCtrl.ChangeEnemy();
    }

    public void SetBoss(float seconds)
    {
        timmer.StartTimmer(seconds);
    }
}
