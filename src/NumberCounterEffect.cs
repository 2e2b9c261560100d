/*
 * Animates a TextMeshPro number toward a target value. AddValue adds to the target and SetValue
 * replaces it. With animation, Update advances a timer each frame and writes a curve-eased value
 * until the timer passes intervalTime, then writes the exact target. Without animation, or for a
 * zero amount, the text changes at once. content is a format string whose {0} takes the number,
 * and formatValue is the numeric format, thousands-separated with no decimals by default.
 */
using UnityEngine;
using TMPro;

[RequireComponent (typeof (TextMeshProUGUI))]
public class NumberCounterEffect : MonoBehaviour {
    
    [Header("Number Counter")]
    public TextMeshProUGUI textCounter;

    public AnimationCurve counterCurve;

    int currentValue;
    int countNumber;
    float counterTimer = 0f;
    bool isCounting = false;
    public float intervalTime = 0.5f;
    string content = "{0}";
    string formatValue = "N0";

    void Awake () {
        if (textCounter == null) {
            textCounter = GetComponent<TextMeshProUGUI> ();
            textCounter.text = string.Format(content, 0);
        }
    }

    void Update () {
        if (!isCounting)
            return;
        // The step is a fiftieth of intervalTime per frame, not elapsed time, so a count lasts
        // about 51 frames whatever intervalTime is.
        counterTimer += (intervalTime / 50);

        IncreaseScore ();
    }

    private void IncreaseScore () {
        if (counterTimer > intervalTime) {
            textCounter.text = string.Format(content, currentValue.ToString(formatValue));
            isCounting = false;
            return;
        }
        // Lerps from the last shown value, not the start, so easing compounds: at curve 0.5, 0
        // toward 100 shows 50, and the next frame lerps from 50.
        countNumber = Mathf.RoundToInt (Mathf.Lerp(countNumber, currentValue, counterCurve.Evaluate(counterTimer / intervalTime)));
        textCounter.text = string.Format(content, countNumber.ToString(formatValue));
    }

    #region Public Methods

    public void AddValue (int amount, string content = "{0}", float intervalTime = 0.5f, string format = "N0", bool playAnimation = true) {
        this.content = content;
        if (intervalTime > 0) {
            this.intervalTime = intervalTime;
        }
        if (!string.IsNullOrEmpty(format)) {
            formatValue = format;
        }
        // A zero add only refreshes the text; a count already running keeps going on the next
        // Update.
        if (amount == 0) {
            textCounter.text = string.Format(content, currentValue.ToString(formatValue));
            return;
        }
        if (playAnimation) {
            // Counting restarts from the previous target, not from the number on screen, so an add
            // during a count jumps to the old target first.
            countNumber = currentValue;
            currentValue += amount;
            counterTimer = 0;
            isCounting = true;
        } else {
            currentValue += amount;
            textCounter.text = string.Format(content, currentValue.ToString(formatValue));
        }
    }

    public void SetValue (int amount, string content = "{0}", float intervalTime = 0.5f, string format = "N0", bool playAnimation = true) {
        this.content = content;
        if (intervalTime > 0) {
            this.intervalTime = intervalTime;
        }
        if (!string.IsNullOrEmpty(format)) {
            formatValue = format;
        }
        // Setting to zero shows 0 at once.
        if (amount == 0) {
            currentValue = 0;
            textCounter.text = string.Format(content, currentValue.ToString(formatValue));
            return;
        }
        if (playAnimation) {
            countNumber = 0;
            currentValue = amount;
            counterTimer = 0;
            isCounting = true;
            // Shows 0 at once so the animated count visibly starts from zero.
            textCounter.text = string.Format(content, 0);
        } else {
            currentValue = amount;
            textCounter.text = string.Format(content, currentValue.ToString(formatValue));
        }
    }

    #endregion
}
