using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// HUD slot of one grenade: a click selects it for the next throw, and after a throw it cools
/// down for the grenade's delay, its fill showing the time left, before it can be selected again.
/// </summary>
public class InGameItemSlot : MonoBehaviour, IPointerClickHandler
{
    public Image recuperateImage;
    public GameObject activeFrame;

    public Action<int> onItemSlotClickListener;

    private BaseGrenade item;
    private int slotIndex;
    private bool isEnable;
    private bool isActive;
    private bool isRecuperating;
    private IEnumerator coroutineRecuperate;

    public BaseGrenade Item
    {
        get { return item; }
    }

    /// <summary>
    /// A slot holding an item can be selected once its cooldown is over.
    /// </summary>
    public bool IsEnable
    {
        get { return isEnable && !isRecuperating; }
    }

    public bool IsActive
    {
        get { return isActive; }
    }

    public void Enable(BaseGrenade item, int slotIndex)
    {
        this.item = item;
        this.slotIndex = slotIndex;
        isEnable = true;
        gameObject.SetActive(true);
    }

    public void Disable()
    {
        DeActive();
        item = null;
        isEnable = false;
        gameObject.SetActive(false);
    }

    public void Active()
    {
        isActive = true;
        activeFrame.SetActive(true);
    }

    public void DeActive()
    {
        isActive = false;
        activeFrame.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onItemSlotClickListener != null)
            onItemSlotClickListener(slotIndex);
    }

    /// <summary>
    /// Restarts the cooldown; when it ends the slot raises OnGrenadeFullCharged.
    /// </summary>
    public void PlayRecuperateEffect(float time)
    {
        if (coroutineRecuperate != null)
            StopCoroutine(coroutineRecuperate);

        coroutineRecuperate = IE_Recuperate(time);
        StartCoroutine(coroutineRecuperate);
    }

    private IEnumerator IE_Recuperate(float time)
    {
        isRecuperating = true;
        float elapsed = 0f;
        while (elapsed < time)
        {
            recuperateImage.fillAmount = 1f - elapsed / time;
            elapsed += Time.deltaTime;
            yield return null;
        }

        recuperateImage.fillAmount = 0f;
        isRecuperating = false;
        EventManager.Instance.TriggerEvent(new OnGrenadeFullCharged { itemSlot = this });
    }
}
