/*
 * Shows damage numbers: AddText copies textPrefab at this object's position plus offset, parents
 * the copy here and writes "OVERKILL!" or the separated number, with critical hits in
 * criticalColor and 1.5 times larger. Update lifts every live copy by riseSpeed per second until
 * its timed Destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating damage texts at its own position; each rises and goes after showTime.
/// </summary>
public class DamageDisplayer : MonoBehaviour
{
    public Text textPrefab;
    public float showTime = 1.0f;
    public float riseSpeed = 1.0f;
    public Color criticalColor = Color.red;

    List<Transform> texts = new List<Transform>();

    void Update()
    {
        // Texts that are already destroyed compare equal to null and are dropped before any text
        // is moved.
        texts.RemoveAll(t => t == null);
        foreach (Transform t in texts)
        {
            t.position += Vector3.up * riseSpeed * Time.deltaTime;
        }
    }

    public void AddText(uint damage, bool isCritical, bool reaction, bool isOverkill, Vector3 offset)
    {
        GameObject go = Instantiate(textPrefab.gameObject, transform.position + offset, Quaternion.identity);
        go.transform.SetParent(transform);
        Text text = go.GetComponent<Text>();
        text.text = isOverkill ? "OVERKILL!" : HelperUtil.GetNumberString(damage);
        if (isCritical)
        {
            text.color = criticalColor;
            go.transform.localScale = Vector3.one * 1.5f;
        }
        texts.Add(go.transform);
        Destroy(go, showTime);
    }
}
