using UnityEngine;

/// <summary>
/// Guides a new player: upgrade the tap, upgrade a skill, then use it. Each step is done by its
/// call only when it is the current step, and the next step's hint shows.
/// </summary>
public class Tutorial : MonoBehaviour
{
    public enum STEP
    {
        UPGRADE_PLAYER,
        UPGRADE_SKILL,
        USE_SKILL,
        DONE
    }
    public STEP step = STEP.UPGRADE_PLAYER;

    static readonly string[] hints =
    {
        "Upgrade your tap in the character shop",
        "Now upgrade a skill",
        "Use a skill with its button",
        "Well done! Keep on shooting"
    };

    void CompleteStep(STEP done)
    {
        if (step != done)
            return;
        step++;
        ShowHint(hints[(int)step]);
    }

    void ShowHint(string msg)
    {
        MessagePopup msgBox = FindObjectOfType<MessagePopup>();
        if (msgBox)
        {
            msgBox.ShowMessagePopup(msg, 2.0f, false);
        }
    }

    public void UpgradePlayer()
    {
        CompleteStep(STEP.UPGRADE_PLAYER);
    }

    public void UpgradeSkill()
    {
        CompleteStep(STEP.UPGRADE_SKILL);
    }

    public void UseSkill()
    {
        CompleteStep(STEP.USE_SKILL);
    }

    /// <summary>
    /// A skill 1 upgraded while the guide waits for a skill use needs no waiting: says it can be
    /// used at once.
    /// </summary>
    public void InvalidateSkill1Cooltime(int skill)
    {
        if (skill == 1 && step == STEP.USE_SKILL)
        {
            ShowHint("Skill 1 is ready: use it now");
        }
    }
}
