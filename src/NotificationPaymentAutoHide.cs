/*
 * Shows a cost with a leading minus and restarts the "ShowUp" animation from its first frame; for
 * example, cost 250 displays "-250".
 */
using System.Text;
using TMPro;
using UnityEngine;

public class NotificationPaymentAutoHide : MonoBehaviour
{
    public TextMeshProUGUI textCost;
    private Animator animator;
    private void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }

    public void ShowPayment(int cost)
    {
        textCost.text = new StringBuilder("-").Append(cost).ToString();
        animator.Play("ShowUp", -1, 0f);
    }
}
