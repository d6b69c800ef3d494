/*
 * Once enabled, highlights a random weak point on the 3D UI: after weakDelay seconds one is shown
 * for weakDuration seconds, then hidden, and this repeats forever, every 10 seconds with the
 * defaults.
 */
using UnityEngine;
using System.Collections;

public class EnemyWeakPoint : MonoBehaviour
{
    public Transform[] weakpts;
    public float weakDelay = 7.0f;
    public float weakDuration = 3.0f;
    private InGame3DUI ingame3dui;
    // Use this for initialization
    void Start()
    {
        ingame3dui = GameObject.FindObjectOfType<InGame3DUI>();
        ingame3dui.ShowWeakPoint(null);
    }
    public void EnableWeakPosint()
    {
        StartCoroutine("ShowWeakPoint");
    }
    IEnumerator ShowWeakPoint()
    {
        // With no weak points the coroutine ends at once and nothing is shown.
        if (weakpts.Length > 0)
        {
            while (true)
            {
                yield return new WaitForSeconds(weakDelay);
                Transform tran = weakpts[Random.Range(0, weakpts.Length)];
                ingame3dui.ShowWeakPoint(tran);
                yield return new WaitForSeconds(weakDuration);
                ingame3dui.ShowWeakPoint(null);
            }
        }
    }

}
