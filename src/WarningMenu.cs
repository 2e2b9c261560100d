/*
 * Shows a colour-coded warning overlay. Show opens the dialog and fades its CanvasGroup in over
 * 0.6 seconds. It swaps the line and arrow sprites to green for Normal or red for Dangerous, and
 * pops in the message on that type's text field. Hide fades the group out over the same 0.6
 * seconds and closes the dialog after the wait. Every member works through the static Instance,
 * whose canvasGroup is looked up in Awake.
 */
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WarningMenu : Dialog<WarningMenu>
{
    [Header("References")]
    public TextMeshProUGUI txtMessageNormal;
    public TextMeshProUGUI txtMessageDangerous;

    public Image imageLine;
    public Image[] imageArrow;

    [Header("Line Reds")]
    public Sprite lineRed;
    public Sprite arrowRed;

    [Header("Line Greens")]
    public Sprite lineGreen;
    public Sprite arrowGreen;

    private CanvasGroup canvasGroup;

    protected override void Awake()
    {
        base.Awake();
        Instance.canvasGroup = Instance.GetComponent<CanvasGroup>();
        // Alpha starts at 0 so the first Show fades in from invisible.
        Instance.canvasGroup.alpha = 0;
    }

    public static void Show(string message, WarningType type)
    {
        Open();

        Instance.canvasGroup.DOFade(1, 0.6f);
        ChangeWarningImageAppearByType(type, message);
        SetText(type, message);
    }

    private static void ChangeWarningImageAppearByType(WarningType type, string message)
    {
        switch (type)
        {
            case WarningType.Normal:
                ChangeImageArrow(Instance.arrowGreen);
                Instance.imageLine.sprite = Instance.lineGreen;
                break;
            case WarningType.Dangerous:
                ChangeImageArrow(Instance.arrowRed);
                Instance.imageLine.sprite = Instance.lineRed;
                break;
            default:
                break;
        }
    }

    private static void SetText(WarningType type, string message)
    {
        TextMeshProUGUI warningText = null;

        // Both texts are hidden first so only the one for the current type ends up visible; a type
        // without a case leaves both hidden.
        Instance.txtMessageNormal.gameObject.SetActive(false);
        Instance.txtMessageDangerous.gameObject.SetActive(false);

        switch (type)
        {
            case WarningType.Normal:
                warningText = Instance.txtMessageNormal;
                break;
            case WarningType.Dangerous:
                warningText = Instance.txtMessageDangerous;
                break;
            default:
                break;
        }

        if (warningText == null) { return; }

        // The zero-length tween sets scale 1.5 at once, then the 0.3-second tween shrinks it back
        // to 1 for a pop effect.
        warningText.rectTransform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0);
        warningText.gameObject.SetActive(true);
        warningText.text = message;
        warningText.rectTransform.DOScale(Vector3.one, 0.3f);
    }

    private static void ChangeImageArrow(Sprite sprite)
    {
        for (int i = 0; i < Instance.imageArrow.Length; i++)
        {
            Instance.imageArrow[i].sprite = sprite;
        }
    }

    // Fades out and closes the menu
    public static void Hide()
    {
        Instance.StartCoroutine(CloseWarning());
    }

    private static IEnumerator CloseWarning()
    {
        Instance.canvasGroup.DOFade(0, 0.6f);
        // Waiting as long as the fade lets it finish before Close runs.
        yield return new WaitForSeconds(0.6f);
        Close();
    }

    public override void OnBackPressed()
    {
    }
    
}
