/*
 * Plays a dialogue from a JSON text file one line at a time, showing the speaker's name and avatar
 * on a left or right panel and typing the message character by character. StartDialogue loads the
 * lines and starts the first one. After that, each mouse press skips the current typing, starts
 * the next line, or, after the last line, hides the panel and raises Event_EndDialogue. Icons and
 * DelayShowMessage must be set before StartDialogue, because every line reads them.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using TMPro;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class DialogueSystem : MonoBehaviour
{
    private static DialogueSystem instance;
    public static DialogueSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<DialogueSystem>();
            }
            return instance;
        }
    }

    [Header("Components")]
    public GameObject dialoguePanelParent;

    [Header("Panel Left")]
    public GameObject panelLeft;
    public Image iconCharacterLeft;
    public TextMeshProUGUI textNameLeft;
    public TextMeshProUGUI textMessageRight;

    [Header("Panel Right")]
    public GameObject panelRight;
    public Image iconCharacterRight;
    public TextMeshProUGUI textNameRight;
    public TextMeshProUGUI textMessageLeft;


    DialogueData[] dialogueDatas;

    bool IsMessageRunning;
    /// <summary>
    /// Stops a second dialogue from starting and gates input in Update.
    /// </summary>
    bool IsDialogueStarted;

    float delayShowText;

    /// <summary>
    /// Index of the next line to show; IE_ShowMessage advances it only after a line is fully typed.
    /// </summary>
    int currentIndexDialogue;
    DialogueData currentDialogue;

    public Sprite[] Icons
    {
        get
        {
            return icons;
        }

        set
        {
            icons = value;
        }
    }

    public float DelayShowMessage
    {
        get
        {
            return delayShowMessage;
        }

        set
        {
            delayShowMessage = value;
        }
    }

    Sprite[] icons;
    float delayShowMessage;

    bool IsSkip;

    TextMeshProUGUI textName;
    TextMeshProUGUI textMessage;

    public Action Event_EndDialogue;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // A mouse press anywhere on screen counts as a tap while a dialogue runs.
        if (IsDialogueStarted && Input.GetMouseButtonDown(0))
        {
            OnPlayerTapScreen();
        }
    }

    /// <summary>
    /// False when the dialogue did not start, so callers only wait for the end of one that did.
    /// </summary>
    public bool StartDialogue(TextAsset textFile)
    {
        if (IsDialogueStarted)
            return false;

        JsonData jsonObj = MyLitJsonHelper.Intance.GetJsonDataFromTextAsset(textFile);
        if (jsonObj == null)
        {
            Debug.LogError("Load Dialogue fail!");
            return false;
        }

        // Round-trips through ToJson; the mapper reads the escaped characters back as literal ones.
        dialogueDatas = JsonMapper.ToObject<DialogueData[]>(jsonObj.ToJson());

        StartShowMessage();
        return true;
    }

    private void StartShowMessage()
    {
        SetActiveParentPanel(true);
        IsDialogueStarted = true;
        currentIndexDialogue = 0;

        StartCoroutine(IE_ShowMessage());
    }

    /// <summary>
    /// Each character waits delayShowMessage seconds of real time, so Time.timeScale does not slow
    /// the typing. Once IsSkip is set, the loop stops yielding and appends the rest of the line in
    /// the same frame. Example: a 20-character line with a delay of 0.1 takes about 2 seconds if
    /// not skipped.
    /// </summary>
    IEnumerator IE_ShowMessage()
    {
        InitNewMessage();

        var message = currentDialogue.message;
        for (int i = 0; i < message.Length; i++)
        {
            textMessage.text += message[i];

            if (!IsSkip)
                yield return new WaitForSecondsRealtime(delayShowMessage);
        }

        // Advancing here, not at the start, lets OnPlayerTapScreen compare the index with the
        // array length to tell whether another line remains.
        currentIndexDialogue++;
        IsMessageRunning = false;
    }

    private void InitNewMessage()
    {
        IsSkip = false;
        IsMessageRunning = true;
        currentDialogue = dialogueDatas[currentIndexDialogue];

        SetActivePanelMessage(currentDialogue.avatarPosition);
        SetTextMessage(currentDialogue.avatarPosition);
        SetTextName(currentDialogue.name, currentDialogue.avatarPosition);
        SetAvatar(currentDialogue.avatarId, currentDialogue.avatarPosition);

        delayShowText = DelayShowMessage;

        textMessage.text = string.Empty;
    }

    void OnPlayerTapScreen()
    {
        // A tap during typing only skips. A tap after the line finishes either shows the next
        // line or ends the dialogue.
        if (IsMessageRunning)
        {
            IsSkip = true;
            return;
        }

        // Example: with three lines, the index is 3 once the third has finished typing, so the
        // next tap ends the dialogue instead of starting a fourth line.
        if (currentIndexDialogue >= dialogueDatas.Length)
        {
            EndDialogue();
            return;
        }

        StartCoroutine(IE_ShowMessage());
    }

    private void EndDialogue()
    {
        // IsDialogueStarted is cleared before the event is raised, so a handler may start a new
        // dialogue from inside it.
        SetActiveParentPanel(false);
        IsDialogueStarted = false;
        if (Event_EndDialogue != null)
            Event_EndDialogue();
    }

    private void SetActivePanelMessage(AvatarPosition position)
    {
        // Both panels are hidden first so that only the one matching the position shows; a
        // position other than LEFT or RIGHT leaves both hidden.
        panelLeft.SetActive(false);
        panelRight.SetActive(false);

        switch (position)
        {
            case AvatarPosition.LEFT:
                panelLeft.SetActive(true);
                break;
            case AvatarPosition.RIGHT:
                panelRight.SetActive(true);
                break;
        }
    }

    private void SetTextMessage(AvatarPosition position)
    {
        switch (position)
        {
            case AvatarPosition.LEFT:
                // A LEFT speaker writes into textMessageRight, the field declared with the left
                // panel's components.
                textMessage = textMessageRight;
                break;
            case AvatarPosition.RIGHT:
                textMessage = textMessageLeft;
                break;
        }
    }

    private void SetTextName(string name, AvatarPosition position)
    {
        switch (position)
        {
            case AvatarPosition.LEFT:
                textName = textNameLeft;
                break;
            case AvatarPosition.RIGHT:
                textName = textNameRight;
                break;
        }

        // For a position other than LEFT or RIGHT, the name goes to whichever text field the
        // previous line used.
        textName.text = name;
    }

    private void SetAvatar(int id, AvatarPosition position)
    {
        switch (position)
        {
            case AvatarPosition.LEFT:
                // avatarId indexes the Icons array set by the caller, so it must be within that
                // array's length.
                iconCharacterLeft.overrideSprite = Icons[id];
                break;
            case AvatarPosition.RIGHT:
                iconCharacterRight.overrideSprite = Icons[id];
                break;
        }
    }

    private void SetActiveParentPanel(bool enable)
    {
        dialoguePanelParent.SetActive(enable);
    }
}
