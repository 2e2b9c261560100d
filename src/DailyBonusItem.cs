/*
 * Shows one daily bonus entry: Checked toggles the check mark and writes the reward text from
 * opCoin, and SetTitle sets the day label; unassigned UI fields are skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DailyBonusItem : MonoBehaviour
{
    public Image icon;
    public Image checkedIcon;
    public TextMeshProUGUI day;
    public TextMeshProUGUI reward;
    public OpCoin opCoin = new OpCoin();

    public void Checked(bool isChecked)
    {
        if (checkedIcon != null)
        {
            checkedIcon.gameObject.SetActive(isChecked);
        }
        if (reward != null)
        {
            // With no ruby, only gold shows, so gold 50 and ruby 0 gives "+50". If both are zero,
            // this branch shows "+0".
            if (opCoin.ruby <= 0)
            {
                reward.text = string.Format("+{0}", opCoin.gold);
                return;
            }

            if (opCoin.gold <= 0)
            {
                reward.text = string.Format("+{0}", opCoin.ruby);
                return;
            }
            
            // Reached only when both amounts are positive.
            reward.text = string.Format("+{0} golds\n+{1} rubys", opCoin.gold, opCoin.ruby);
        }
    }
    
    public void SetTitle(string title)
    {
        if (day != null)
        {
            day.text = title;
        }
    }
}
