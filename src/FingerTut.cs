/*
 * Each time it is enabled, this reveals a tutorial overlay in steps: the backdrop, then the finger
 * pointer, then the dialog, then the message text. Each step waits for its own delay and skips any
 * element already active.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class FingerTut : BaseTut
{
    public GameObject holeBG;
    public GameObject finger;
    public GameObject dialog;
    public TextMeshProUGUI txtMsg;

    /// <summary>
    /// The waits are in seconds and add up, so with these values the text appears 1.6 seconds after
    /// enabling.
    /// </summary>
    float intervalDelayBG = 0.5f;
    float intervalDelayFinger = 0.1f;
    float intervalDelayDialog = 0.5f;
    float intervalDelayText = 0.5f;

    private void OnEnable()
    {
        StartCoroutine(Execute());
    }

    IEnumerator Execute()
    {
        yield return new WaitForSeconds(intervalDelayBG);

        if (!holeBG.activeInHierarchy)
            holeBG.SetActive(true);

        yield return new WaitForSeconds(intervalDelayFinger);

        if (!finger.activeInHierarchy)
            finger.SetActive(true);

        yield return new WaitForSeconds(intervalDelayDialog);

        if (!dialog.activeInHierarchy)
            dialog.SetActive(true);

        yield return new WaitForSeconds(intervalDelayText);

        if (!txtMsg.gameObject.activeInHierarchy)
            txtMsg.gameObject.SetActive(true);
    }
}
