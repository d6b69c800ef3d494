/*
 * Writes an enemy's name and formatted gold into whichever of the two labels is assigned, skipping
 * unassigned ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyInfoUi : MonoBehaviour
{
    public Text goldText;
    public Text nameText;
    public void SetInfo(string name, uint gold)
    {
        if (goldText)
        {
            goldText.text = HelperUtil.GetNumberString(gold);
        }
        if (nameText)
        {
            nameText.text = name;
        }
    }
}
