/*
 * Keeps a list of configured dialogues and starts one by index through DialogueSystem, handing it
 * the icons, the typing delay and a text file. A component subscribes to the end event only when
 * its dialogue actually starts. It unsubscribes as soon as that event fires, before running its
 * own OnEndDialogue callback.
 */
using UnityEngine;
using LitJson;
using TMPro;
using System;
using UnityEngine.UI;

[System.Serializable]
public class DialogueData
{
    public string name;
    public string message;
    public int avatarId;
    public AvatarPosition avatarPosition;
}

[System.Serializable]
public class DialogueComponent
{
    public Sprite[] icons;
    public TextAsset textFile;
    public float delayShowMessage = 0.1f;
    public Action OnEndDialogue;

    /// <summary>
    /// Subscribes only when StartDialogue started this dialogue, not when one is already running
    /// or the text failed to load.
    /// </summary>
    public void ShowDialogue()
    {
        Debug.Log("icons: " + icons.Length);
        // Logs True when no DialogueSystem is found in the scene.
        Debug.Log("Instance: " + (DialogueSystem.Instance == null));
        DialogueSystem.Instance.Icons = icons;
        DialogueSystem.Instance.DelayShowMessage = delayShowMessage;
        if (DialogueSystem.Instance.StartDialogue(textFile))
            DialogueSystem.Instance.Event_EndDialogue += On_EndDialogue;
    }

    void On_EndDialogue()
    {
        // Unsubscribing first means a later dialogue ending does not call this component's
        // callback again.
        DialogueSystem.Instance.Event_EndDialogue -= On_EndDialogue;
        if (OnEndDialogue != null)
            OnEndDialogue();
    }
}

public class DialogueManager : MonoBehaviour
{
    private static DialogueManager instance;
    public static DialogueManager Instance
    {
        get
        {
            // Looked up once with FindObjectOfType and then cached; if none exists it stays null
            // and is searched for again on each access.
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<DialogueManager>();
            }
            return instance;
        }
    }

    [Header("Dialogues Data")]
    public DialogueComponent[] dialogueComponents;

    public void ShowDialogue(int id, Action callbackFinishDialogue)
    {
        // The callback replaces any earlier one on that component, and an id outside the array
        // throws.
        dialogueComponents[id].OnEndDialogue = callbackFinishDialogue;
        dialogueComponents[id].ShowDialogue();
    }
}
