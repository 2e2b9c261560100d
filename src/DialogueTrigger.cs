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
    /// Only a collider tagged TopBound starts the dialogue. On_EndDialogue is subscribed only when
    /// the dialogue started, so re-entering while it runs adds no second handler.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("TopBound"))
        {
            DialogueSystem.Instance.Icons = icons;
            DialogueSystem.Instance.DelayShowMessage = delayShowMessage;
            if (DialogueSystem.Instance.StartDialogue(textFile))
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
