using UnityEngine;
using LitJson;
using TMPro;
using System;
using UnityEngine.UI;

public class DialogueTrigger : MonoBehaviour
{
    public Sprite[] icons;
    public TextAsset textFile;
    public float delayShowMessage = 0.1f;
    public Action OnEndDialogue;

    /// <summary>
    /// Only a collider tagged TopBound starts the dialogue. Re-entering subscribes On_EndDialogue
    /// again, even when StartDialogue ignores the request.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("TopBound"))
        {
            DialogueSystem.Instance.Icons = icons;
            DialogueSystem.Instance.DelayShowMessage = delayShowMessage;
            DialogueSystem.Instance.StartDialogue(textFile);
            DialogueSystem.Instance.Event_EndDialogue += On_EndDialogue;
        }
    }

    void On_EndDialogue()
    {
        DialogueSystem.Instance.Event_EndDialogue -= On_EndDialogue;
        if (OnEndDialogue != null)
            OnEndDialogue();
    }
}
