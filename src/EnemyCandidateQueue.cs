using UnityEngine;

/// <summary>
/// The enemy kinds in the order they unlock; rows are made of the unlocked kinds at the current
/// enemy level.
/// </summary>
public class EnemyCandidateQueue : MonoBehaviour
{
    public GameObject[] enemies;
    public int unlockedCount = 1;
    public int enemyLevel = 1;

    public GameObject GenerateReadyEnemy()
    {
        GameObject prefab = enemies[Random.Range(0, Mathf.Min(unlockedCount, enemies.Length))];
        GameObject go = Instantiate(prefab);
        go.GetComponent<EnemyHealth>().level = enemyLevel;
        return go;
    }

    public void UnlockReadyEnemy(int count)
    {
        for (int i = 0; i < count; i++)
        {
            if (unlockedCount < enemies.Length)
            {
                AnalyticsIntegration.UnlockEnemy(unlockedCount);
                unlockedCount++;
            }
            enemyLevel++;
        }
    }
}
