/*
 * Reveals a TextMeshPro text one character at a time while the component is enabled, then either
 * stops or pauses and starts the reveal again. Awake caches the text component, OnEnable starts
 * the reveal coroutine, and OnDisable stops it. ForceFinish skips straight to the full text.
 * OnFirstTimeFinished fires at most once and is then cleared.
 */
using TMPro;
using System;
using System.Collections;
using UnityEngine;

public class TeleTypeEffect : MonoBehaviour {
    TMP_Text m_textMeshPro;
    public Action<TeleTypeEffect> OnFirstTimeFinished;
    public bool playOneTime = true;
    public float delayShowText = 1.0f;
    public float intervalStepCharacter = 0.05f;
    void Awake() {
        this.m_textMeshPro = this.GetComponent<TMP_Text>();
        this.m_textMeshPro.enableWordWrapping = true;
    }

    void OnEnable() {
        this.StartCoroutine(this.Execute());
    }

    void OnDisable() {
        this.StopAllCoroutines();
    }

    public void ForceFinish() {

        this.StopAllCoroutines();

        // The count comes from textInfo as it stood at the last mesh update.
        this.m_textMeshPro.maxVisibleCharacters = this.m_textMeshPro.textInfo.characterCount;
        if(this.OnFirstTimeFinished != null) {
            this.OnFirstTimeFinished(this);
            this.OnFirstTimeFinished = null;
        }
    }

    IEnumerator Execute() {

        yield return new WaitForSecondsRealtime(0.1f);
        // The mesh is rebuilt here so that textInfo.characterCount matches the current text before
        // counting starts.
        this.m_textMeshPro.ForceMeshUpdate();
        int totalVisibleCharacters = -1; // Get # of Visible Character in text object
        int counter = 0;
        int visibleCount = 0;
        while(true) {
            // The count is read again while it is zero or less, so a later rebuild can pick up
            // characters that were not there before.
            if(totalVisibleCharacters <= 0) {
                totalVisibleCharacters = this.m_textMeshPro.textInfo.characterCount;
            }
           
            // With 5 characters, counter values 0 to 5 show 0 to 5 characters, and counter 6 wraps
            // back to 0, which restarts the reveal. With 0 characters the modulus is 1, so the end
            // is reached at once.
            visibleCount = counter % (totalVisibleCharacters + 1);
            this.m_textMeshPro.maxVisibleCharacters = visibleCount; // How many characters should TextMeshPro display?
            if (visibleCount >= totalVisibleCharacters)
            {

                if(this.OnFirstTimeFinished != null) {
                    this.OnFirstTimeFinished(this);
                    this.OnFirstTimeFinished = null;
                }

                if (playOneTime)
                {
                    yield break;
                }
                else
                {
                    // In looping mode the full text stays on screen for delayShowText real seconds
                    // before it wraps.
                    yield return new WaitForSecondsRealtime(this.delayShowText);
                }
            }
            counter += 1;
            yield return new WaitForSecondsRealtime(intervalStepCharacter);
        }
    }
}
