using UnityEngine;

/// <summary>
/// The skill buttons' target: the character is spawned at run time, so it is found by its tag.
/// </summary>
public class SkillButtonManager : MonoBehaviour
{
    public void OnSkillButton(int idx)
    {
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        if (playerObj == null)
            return;
        playerObj.GetComponent<PlayerSkill>().StartSkill(idx);
    }
}
