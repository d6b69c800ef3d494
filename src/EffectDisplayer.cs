/*
 * Shows short effects taken from ObjectPool.instance by type name: ShowEffect copies the given
 * transform's position and rotation onto the pooled object, activates it and starts a PoolLater
 * coroutine that hands it back after effectTime. A null pool result shows nothing; the critical
 * effect uses this object's own transform, and gun fire uses the muzzle's.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows pooled effects (ObjectPool, by prefab name) and pools them again after effectTime.
/// </summary>
public class EffectDisplayer : MonoBehaviour
{
    public string criticalEffectName = "CriticalEffect";
    public string gunFireEffectName = "GunFireEffect";
    public string singleGunFireEffectName = "SingleGunFireEffect";
    public float effectTime = 0.5f;

    public void ShowCriticalEffect()
    {
        ShowEffect(criticalEffectName, transform);
    }

    public void ShowGunFireEffect(Transform muzzle, bool single)
    {
        ShowEffect(single ? singleGunFireEffectName : gunFireEffectName, muzzle);
    }

    void ShowEffect(string effectName, Transform place)
    {
        GameObject go = ObjectPool.instance.GetObjectForType(effectName, false);
        if (go == null)
            return;
        go.transform.position = place.position;
        go.transform.rotation = place.rotation;
        go.SetActive(true);
        StartCoroutine(PoolLater(go));
    }

    IEnumerator PoolLater(GameObject go)
    {
        yield return new WaitForSeconds(effectTime);
        ObjectPool.instance.PoolObject(go);
    }
}
