/*
 * Keeps a TextMeshProUGUI label showing the localized text for localizedKey. The label is
 * refreshed each time the object is enabled and whenever OnLocalizationChange fires. The listener
 * is added in Awake and removed in OnDestroy, so it also stays active while the object is
 * disabled.
 */
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class LocalizedTextMeshProUGUIItem : MonoBehaviour
{

    public string localizedKey;

    private TextMeshProUGUI text;
    
    private void Awake()
    {
        text = gameObject.GetComponent<TextMeshProUGUI>();
        EventManager.Instance.AddListener<OnLocalizationChange>(OnLocalizationChange);
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<OnLocalizationChange>(OnLocalizationChange);
    }

    private void OnEnable()
    {
        ChangeTextWithLocalizedKey();
    }

    private void ChangeTextWithLocalizedKey()
    {
        text.text = LocalizedSystem.Instance.GetText(localizedKey);
    }

    private void OnLocalizationChange(OnLocalizationChange parameters)
    {
        ChangeTextWithLocalizedKey();
    }
}
