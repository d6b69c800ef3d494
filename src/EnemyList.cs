/*
 * Spawns a row of enemies from the candidate queue between a pair of position markers, then hands
 * them to the game controller one at a time. The active index advances on each ChangeEnemy call,
 * and the last enemy in the row is made a timed boss. NextPositionIndex steps through the marker
 * pairs, and the next GenerateEnemies call reads the pair it selected.
 */
using UnityEngine;

public class EnemyList : MonoBehaviour
{
    private GameController gameCtrl;

	public int positionCount = 10;
    private GameObject[] createdEnemies;
    /// <summary>
    /// Read in pairs: entry 2k is the start and 2k+1 the end of row k.
    /// </summary>
    public Transform[] enemyPositions;

    private EnemyCandidateQueue enemyCandidateQueue;

    public int enemyPositionIndx;
    public GameObject activeEnemy;
    private int activeEnemyIdx = -1;
    public float bossDuration = 10.0f;

    // Use this for initialization
    void Start()
    {
        ConnectGameController();
        ConnectEnemyCandidateQueue();

        GenerateEnemies();
    }
    void ConnectEnemyCandidateQueue()
    {
        enemyCandidateQueue = GameObject.FindObjectOfType<EnemyCandidateQueue>();
    }
    void ConnectGameController()
    {
        if (gameCtrl == null)
        {
            gameCtrl = GameObject.FindObjectOfType<GameController>();
        }
    }
    /// <summary>
    /// Wraps so the pair at index*2 and index*2+1 stays inside the array; with 6 markers, index 2
    /// steps to 3, and since (3+1)*2 = 8 &gt; 6 it returns 0.
    /// </summary>
    public int NextPositionIndex()
    {
        enemyPositionIndx++;
        if ((enemyPositionIndx + 1) * 2 > enemyPositions.Length)
        {
            enemyPositionIndx = 0;
        }
        return enemyPositionIndx;
    }
    public void GenerateEnemies()
    {
        ConnectGameController();
        ConnectEnemyCandidateQueue();

        createdEnemies = new GameObject[positionCount];

        Transform start = enemyPositions[enemyPositionIndx * 2].GetComponent<Transform>();
        Transform end = enemyPositions[enemyPositionIndx * 2 + 1].GetComponent<Transform>();
        Vector3 vec = end.position - start.position;

        float distance = vec.magnitude;
        // The spacing puts the first enemy on the start marker and the last on the end; 10 enemies
        // over a distance of 9 are 1 apart.
        float d = distance / (positionCount - 1);

        vec.Normalize();
        for (int i = 0; i < positionCount; i++)
        {
            createdEnemies[i] = enemyCandidateQueue.GenerateReadyEnemy();

            Vector3 pos = start.position + vec * d * i;

            Transform tran = createdEnemies[i].GetComponent<Transform>();
            tran.position = pos;
        }
        if (createdEnemies.Length > 0)
        {
            activeEnemyIdx = 0;
            activeEnemy = createdEnemies[activeEnemyIdx];
            gameCtrl.ActiveEnemy(activeEnemy);
        }
    }
    public void ChangeEnemy(GameObject obj)
    {
        ConnectGameController();
        if (obj != null && obj != activeEnemy)
        {
            Debug.Log("KillEnemy : oooooooooooooooooooops!! ");
        }
        activeEnemyIdx++;
        if (activeEnemyIdx >= createdEnemies.Length)
        {
            activeEnemyIdx = -1;
            activeEnemy = null;
            return;
        }
        activeEnemy = createdEnemies[activeEnemyIdx];
        // Only the final enemy of the row becomes a boss, with bossDuration as its time limit.
        if (activeEnemyIdx == createdEnemies.Length - 1)
        {
            SetBoss(activeEnemy);                
        }
    }
    public bool IsLastActive()
    {
        if (activeEnemyIdx >= createdEnemies.Length - 1)
        {
            return true;
        }
        return false;
    }
    void SetBoss(GameObject obj)
    {
        EnemyHealth health = obj.GetComponent<EnemyHealth>();
        health.SetBoss(bossDuration);
    }
    public GameObject GetLastCreatedEnemy()
    {
        return createdEnemies[createdEnemies.Length - 1];
    }

}
