/*
 * Coordinates the current target enemy. It caches scene references, and when EnemyList hands it an
 * enemy it resets that enemy's health, retargets the UI, moves the damage and effect anchors onto
 * it and plays player, camera, weak-point and jet cues. Shots from GunFire arrive through Attack,
 * which shows damage text and applies damage; a kill advances the combo, and a gold triple match
 * runs a timed unlock sequence. ChangeEnemy either moves to the next enemy in the row or, after
 * the boss, unlocks a candidate and starts the success cut-scene.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Null means no target, and AttackEnemy then does nothing.
    /// </summary>
    public EnemyHealth activatedEnemyHealth;

    public DamageDisplayer damageDisplayer;
    private DamageDisplayer dmgDisplyer;
    private Transform dmgDisplyerTran;
    public InGameUI ingameUI;
    public InGame3DUI ingame3DUI;

    private EnemyList enemyList;

    public ComboManager comboManager;

    //particle
    private Vector3 hitEffPos;
    /// <summary>
    /// Hit and death effect positions are world positions copied once in Start, falling back to the
    /// origin when the tagged object is missing; later moves of those objects are not seen.
    /// </summary>
    private Vector3 deathEffPos;


    public UiManager uiMng;
    private Transform hitEffPosDummy;
    private Transform deathEffPosDummy;

    private PlayerAnim playerAnim;
    private Animator cameraAnimator;
    private PlayerMove playerMove;

    private EnemyCandidateQueue enemyCandidateQueue;
    public enum GAME_STATE
    {
        GAME_INGAME,
        GAME_MENU,
        GAME_UNLOCK,
        Game_CUTSCENE
    };
    /// <summary>
    /// Only GAME_INGAME lets Attack, AttackEnemy and GunFire firing proceed; the unlock sequence
    /// switches it away and back.
    /// </summary>
    public GAME_STATE gameState;

    private int latestEnemyIdx = -1;
    public GameObject attackEffPos;

	// Use this for initialization
	void Start ()
    {
		// References already assigned in the inspector are kept; only missing ones are looked up
		// in the scene.
		if(enemyList == null)
        {
            enemyList = GameObject.FindObjectOfType<EnemyList>();
        }

        if (GameObject.FindObjectOfType<DamageDisplayer>())
        {
            damageDisplayer = GameObject.FindObjectOfType<DamageDisplayer>().GetComponent<DamageDisplayer>();
        }
        GameObject hitEffPosObj = GameObject.FindGameObjectWithTag("HitEffectPosition");
        if (hitEffPosObj)
        {
            hitEffPos = hitEffPosObj.transform.position;
        }
        else
        {
            hitEffPos = new Vector3(0, 0, 0);
        }
        GameObject deathEffPosObj = GameObject.FindGameObjectWithTag("DeathEffectPosition");
        if (deathEffPosObj)
        {
            deathEffPos = deathEffPosObj.transform.position;
        }
        else
        {
            deathEffPos = new Vector3(0, 0, 0);
        }

        if(ingameUI == null && GameObject.FindGameObjectWithTag("InGameUI"))
        {
            ingameUI = GameObject.FindGameObjectWithTag("InGameUI").GetComponent<InGameUI>();
        }
        if (ingame3DUI == null)
        {
            ingame3DUI = GameObject.FindObjectOfType<InGame3DUI>();
        }
        if (uiMng == null && GameObject.FindGameObjectWithTag("UiManager"))
        {
            uiMng = GameObject.FindGameObjectWithTag("UiManager").GetComponent<UiManager>();
        }
        if (comboManager == null)
        {
            ConnectComboManager();
        }
        if(dmgDisplyer == null)
        {
            dmgDisplyer = GameObject.FindObjectOfType<DamageDisplayer>();
            dmgDisplyerTran = dmgDisplyer.gameObject.GetComponent<Transform>();
        }
        if (hitEffPosDummy == null)
        {
            GameObject temp = GameObject.FindGameObjectWithTag("HitEffectPositionDummy");
            hitEffPosDummy = temp.GetComponent<Transform>();
        }
        if (deathEffPosDummy == null)
        {
            GameObject temp = GameObject.FindGameObjectWithTag("DeathEffectPositionDummy");
            deathEffPosDummy = temp.GetComponent<Transform>();
        }
        if(playerAnim==null)
        {
            playerAnim = GameObject.FindObjectOfType<PlayerAnim>();
        }
        if(cameraAnimator == null)
        {
            GameObject temp = GameObject.FindGameObjectWithTag("MainCamera");
            cameraAnimator = temp.GetComponent<Animator>();
        }
        if(playerMove==null)
        {
            playerMove = GameObject.FindObjectOfType<PlayerMove>();
        }
    }
    void FindPlayerAndSetAnim()
    {
        Debug.Log("FindPlayerAndSetAnim");
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        if(playerObj==null)
        {
            return;
        }
        Animator anime = playerObj.GetComponent<Animator>();
    }

    void ConnectComboManager()
    {
        comboManager = this.gameObject.GetComponent<ComboManager>();
    }
    /// <summary>
    /// Called with the next enemy from EnemyList; passing null clears the target so further damage
    /// is dropped.
    /// </summary>
    public void ActiveEnemy(GameObject obj)
    {
        if(obj)
        {
            // The character is spawned again by the shop, so the cached one may be gone.
            if (playerAnim == null)
                playerAnim = GameObject.FindObjectOfType<PlayerAnim>();
            if (playerMove == null)
                playerMove = GameObject.FindObjectOfType<PlayerMove>();
            activatedEnemyHealth = obj.GetComponent<EnemyHealth>();
            
            if (activatedEnemyHealth)
            {
                activatedEnemyHealth.ResetEnemy();
                if (ingameUI)
                {
                    ingameUI.SetEnemyName(activatedEnemyHealth.enemyName);
                }
                if (ingame3DUI)
                {
                    ingame3DUI.SetEnemyName(activatedEnemyHealth.enemyName);
                    ingame3DUI.ChangeTarget(obj);
                    // Sends 0 of 0 for the enemy timer; EnemyHealthTimmer only supplies real
                    // values after StartTimmer has been called.
                    ingame3DUI.SetEnemyHrealthTimmer(0.0f, 0.0f);
                }
            }
            
            // The damage text and the hit and death effect dummies are moved onto the new enemy so
            // feedback appears where it stands.
            Transform tran = obj.GetComponent<Transform>();
            if(dmgDisplyer==null)
            {
                dmgDisplyer = GameObject.FindObjectOfType<DamageDisplayer>();
                dmgDisplyerTran = dmgDisplyer.gameObject.GetComponent<Transform>();
            }
            if (dmgDisplyerTran)
            {
                dmgDisplyerTran.position = tran.position;
            }
            if(hitEffPosDummy)
            {
                hitEffPosDummy.position = tran.position;
            }
            if(deathEffPosDummy)
            {
                deathEffPosDummy.position = tran.position;
            }
            if(playerAnim)
            {
                playerAnim.Move();
            }
            if(cameraAnimator)
            {
                cameraAnimator.SetTrigger("move");
            }
            EnemyWeakPoint weakPt = obj.GetComponent<EnemyWeakPoint>();
            if(weakPt)
            {
                weakPt.EnableWeakPosint();
            }

            if(playerMove)
            {
                playerMove.ShowJetEffect();
            }

        }
        else 
            activatedEnemyHealth = null;
    }
    public void ChangeEnemy()
    {
        if (enemyList == null)
        {
            enemyList = GameObject.FindObjectOfType<EnemyList>();
        }
        // The boss is the last enemy of the row, so finishing it unlocks one candidate, selects
        // the next marker pair for the next row and hands the boss to the cut-scene manager
        // instead of activating another enemy.
        if (enemyList.IsLastActive())
        {
            EnemyCandidateQueue enemyCandidateQueue = GameObject.FindObjectOfType<EnemyCandidateQueue>();
            enemyCandidateQueue.UnlockReadyEnemy(1);
            enemyList.NextPositionIndex();

            CutSceneManager cutScenemng = GameObject.FindObjectOfType<CutSceneManager>();
            cutScenemng.SuccessToKillBoss(enemyList.activeEnemy);
        }
        else
        {
            // Passing null skips the mismatch log in EnemyList.ChangeEnemy; the list advances and
            // the new active enemy, or null past the end, is activated.
            enemyList.ChangeEnemy(null);
            ActiveEnemy(enemyList.activeEnemy);
        }
    }
    // Update is called once per frame
    void Update()
    {
	}
    public void AttackEnemy(uint damage, bool reaction, ref bool isOverkill)
    {
        if (gameState != GAME_STATE.GAME_INGAME)
            return;

        if(activatedEnemyHealth==null)
            return;

        // Reset here because the caller's flag is otherwise only written through TakeDamage below.
        isOverkill = false;
        
        bool isDestroyed = false;
        activatedEnemyHealth.TakeDamage(damage, hitEffPos, deathEffPos, ref isDestroyed, reaction, ref isOverkill);
        // Combo counting happens only on a kill, and a gold triple match reported by the combo
        // manager starts the unlock sequence.
        if (isDestroyed && comboManager)
        {
            bool isGold3Match = false;
            comboManager.AddCombo(ref isGold3Match);
            if (isGold3Match)
            {
                UnlockNewEnemy();
            }
		}
	}
    public void Attack(uint dmg, bool isCritical, bool reaction)
    {
        if (gameState != GAME_STATE.GAME_INGAME)
            return;
        
        // The first damage text is always shown as not overkill because the outcome is unknown
        // before the hit; an extra zero-damage critical text is added only when the hit turned out
        // to be an overkill.
        bool isOverkill = false;
        if (damageDisplayer)
        {
            damageDisplayer.AddText(dmg, isCritical, reaction, isOverkill, Vector3.zero);
        }

        AttackEnemy(dmg, reaction, ref isOverkill);
        if (isOverkill && damageDisplayer)
        {
            damageDisplayer.AddText(0, true, false, isOverkill, Vector3.zero);
        }
    }
    public void UnlockNewEnemy()
    {
        StartCoroutine("UnlockNewEnemyFlow");
	}
    /// <summary>
    /// Holds the game in GAME_UNLOCK with the UI hidden for 0.8 + 0.5 + 6.0 = 7.3 seconds while the
    /// camera plays its unlock animation, then restores the UI and attacks.
    /// </summary>
    IEnumerator UnlockNewEnemyFlow()
    {
        gameState = GAME_STATE.GAME_UNLOCK;
        if (uiMng)
        {
            uiMng.HideAll();
        }
        Animator camani = Camera.main.gameObject.GetComponent<Animator>();
        if(camani)
        {
            camani.SetTrigger("unlockNewEnemy");
        }
        yield return new WaitForSeconds(0.8f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(6.0f);
        if (uiMng)
        {
            uiMng.ShowGameUI();
        }
        gameState = GAME_STATE.GAME_INGAME;
    }
}
