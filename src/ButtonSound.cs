/*
 * On pointer down, plays the configured clip at its volume scale through SoundManager, or the
 * default button sound when no clip is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour, IPointerDownHandler
{

    public AudioClipExtend sound;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (sound.clip != null)
        {
            SoundManager.Instance.PlaySound(sound.clip, sound.volumeScale);
        }
        else
        {
            SoundManager.Instance.PlaySoundButton();
        }
    }
}
