/*
 * Runs the boss outcome sequences. Failure plays the boss's "attack" animation, spawns an attack
 * effect after 0.9 s, and destroys the boss when enemy regeneration ends. Success shows a level-up
 * canvas and regenerates enemies without destroying a boss. Regeneration holds the game in the
 * cutscene state and keeps the newest enemy hidden for 2.5 s while the player runs faster.
 */
using UnityEngine;
using System.Collections;

public class CutSceneManager : MonoBehaviour
{
    public GameObject levelUpPresentmentCanvas;
    public GameObject enemyAttackEff;
    public Transform enemyAttackEffPos;

    void Start ()
	{
	
	}

    // UnlockCinematicEvent.cs
    public void FailToKillBoss(GameObject go)
    {
        StartCoroutine(GenerateEnemyAttackEffect());
        StartCoroutine(GenerateNewEnemies(go));
        Animator animator = go.GetComponent<Animator>();
        animator.Play("attack");
    }

    public void SuccessToKillBoss(GameObject go)
    {
        Instantiate(levelUpPresentmentCanvas);
        StartCoroutine(GenerateNewEnemies(null));
    }

    IEnumerator GenerateNewEnemies(GameObject go)
    {
        // Find Components To Reset
        GameController gameCtrl = FindObjectOfType<GameController>();
        EnemyList enemyList = FindObjectOfType<EnemyList>();
        PlayerMove playerMove = FindObjectOfType<PlayerMove>();
        playerMove.isMove = false;
        // The speed is saved so the 3.5x boost can be undone; a speed of 2 becomes 7 during the
        // sequence.
        float orgSpeed = playerMove.speed;
        playerMove.speed *= 3.5f;

        if (gameCtrl.gameState != GameController.GAME_STATE.GAME_INGAME)
            Debug.Log("====================== S H I T ===========================");

        gameCtrl.gameState = GameController.GAME_STATE.Game_CUTSCENE;
        yield return new WaitForSeconds(0.2f);
        enemyList.GenerateEnemies();
        enemyList.GetLastCreatedEnemy().SetActive(false);
        yield return new WaitForSeconds(1.0f);
        playerMove.isMove = true;
        yield return new WaitForSeconds(1.5f);
        // The newest enemy appears 2.7 s after the sequence starts, when the in-game state and
        // original speed return.
        enemyList.GetLastCreatedEnemy().SetActive(true);
        gameCtrl.gameState = GameController.GAME_STATE.GAME_INGAME;
        playerMove.speed = orgSpeed;

        // Destroy Enemy
        if (go)
            Destroy(go);
    }

    IEnumerator GenerateEnemyAttackEffect()
    {
        yield return new WaitForSeconds(0.9f);
        Instantiate(enemyAttackEff, enemyAttackEffPos.position, Quaternion.identity);
    }
}
