/*
 * Fills an enemy card from an EnemyIntro. It plays the animator state named after the clip and
 * shows the name and description text. It sets three bar fills by dividing the prefab's BaseEnemy
 * stats by the GameConfig maxima, then lights skull icons for the level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EnemyIntroBehaviour : MonoBehaviour
{
    public Animator animator;
    public TextMeshProUGUI txtDescription;
    public TextMeshProUGUI txtName;
    public GameObject[] skullRow;

    public GameObject damRate;
    public GameObject healthRate;
    public GameObject speedRate;

    public void Intro(EnemyIntro intro)
    {
        this.animator.Play(intro.animClip.name);
        this.txtDescription.text = intro.textAsset.text;
        this.txtName.text = intro.zombieName;

        var baseEnemy = intro.zombiePrefab.GetComponent<BaseEnemy>();
        bool isBoss = baseEnemy.GetComponent<BaseBoss>() != null;
        float damage = baseEnemy.damage;

        if (isBoss)
        {
            // Boss damage is multiplied by ten before it is normalised. For example, damage 3 with
            // maxZombieDam 60 fills 30/60 = 0.5.
            damage *= 10f;
        }

        damRate.GetComponentInChildren<Image>().fillAmount = damage / GameConfig.Instance.maxZombieDam;
        healthRate.GetComponentInChildren<Image>().fillAmount = baseEnemy.maxHealth / GameConfig.Instance.maxZombieHealth;
        speedRate.GetComponentInChildren<Image>().fillAmount = baseEnemy.speed / GameConfig.Instance.maxZombieSpeed;

        // Clamps the level to the range 0 to Length-1. With five skulls, level 9 becomes 4, so the
        // last skull is never shown.
        var currentLevel = Mathf.Min(Mathf.Max(0, intro.level), this.skullRow.Length - 1);
        // Skulls from the level index onward are hidden and those before it shown; e.g. level 2
        // of 5 leaves two visible.
        for (int i = 0; i < this.skullRow.Length; i++)
        {
            this.skullRow[i].SetActive(i < currentLevel);
        }
    }
}
