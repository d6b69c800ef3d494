/*
 * Counts a per-enemy time limit down by the delta the caller passes, shows remaining and full time
 * on the 3D UI, and reports a failed boss kill to the cut-scene manager on expiry.
 */
using UnityEngine;

public class EnemyHealthTimmer
{
    public bool useTimmer;
    public float timeLeft;
    private float timeMax;
    public EnemyHealthTimmer()
    {
    }
    /// <summary>
    /// Both values are kept so the UI can show the fraction left.
    /// </summary>
    public void StartTimmer(float timmer)
    {
        useTimmer = true;
        timeLeft = timmer;
        timeMax = timmer;
    }
    public void UpdateTimmer(float delta, GameObject go, InGame3DUI ingame3dui, GameController gameCtrl)
    {
        if (!useTimmer)
            return;
        timeLeft -= delta;
        if (timeLeft <= 0.0f)
        {
            timeLeft = 0.0f;
        }
        ingame3dui.SetEnemyHrealthTimmer(timeLeft, timeMax);
        if (timeLeft <= 0.0f)
        {
            TimeOut(go);
        }
    }
    void TimeOut(GameObject go)
    {
        CutSceneManager cutScenemng = GameObject.FindObjectOfType<CutSceneManager>();
        cutScenemng.FailToKillBoss(go);
    }
	
}
