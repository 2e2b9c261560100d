/*
 * Counts down whole seconds once per second, writes the remaining time to a TextMeshPro text, and
 * calls a callback when it reaches zero. StartCountDown sets the timer and callback and starts the
 * coroutine. Disabling the object stops the count, and subclasses can override the tick and
 * formatting steps.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class CountDownUI : MonoBehaviour {

	protected TextMeshProUGUI textCountDown;
	protected int timer;
	
	protected System.Action OnCountDownOver;

	void Awake () {
		textCountDown = gameObject.GetComponent<TextMeshProUGUI>();
	}

	void OnDisable()
    {
		StopAllCoroutines();
    }

	public virtual void StartCountDown(int seconds, System.Action callBackOnOver)
	{
		this.OnCountDownOver = callBackOnOver;
		timer = seconds;
		StartCoroutine(IE_Counting());
	}

	protected virtual IEnumerator IE_Counting()
	{
		// The first tick happens at once. StartCountDown(3) shows 00:02, then 00:01, then 00:00
		// together with the callback.
		while (timer > 0)
		{
			TimeCountingDown();
			yield return new WaitForSeconds(1);
		}
	}

	protected virtual void TimeCountingDown()
	{
		if (timer <= 0) { return; }

		timer--;
		// The callback runs before the final text update.
		if(timer <= 0 && OnCountDownOver != null) { OnCountDownOver(); }
		UpdateTextTime();
	}

	protected virtual void UpdateTextTime()
	{
		if(textCountDown == null) { return; }

		int totalSecondsLeft = timer;
		// Integer division splits the total. For 90061 seconds this gives 1 day, 1 hour, 1 minute
		// and 1 second, shown as "1d, 01:01:01".
		int days = Mathf.FloorToInt(totalSecondsLeft / 86400);
        totalSecondsLeft -= days * 86400;
        
		int hour = Mathf.FloorToInt(totalSecondsLeft / 3600f);
		totalSecondsLeft -= hour * 3600;
		int minutes = Mathf.FloorToInt(totalSecondsLeft / 60f);
		totalSecondsLeft -= minutes * 60;
		int seconds = Mathf.FloorToInt(totalSecondsLeft);
		string displayTimeText = "Count Down...";
		
		if(days > 0)
		{
			displayTimeText = string.Format("{0}d, {1:D2}:{2:D2}:{3:D2}", days, hour, minutes, seconds);
		}
		else if(hour > 0)
		{
			displayTimeText = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minutes, seconds);
		}
		else
		{
			displayTimeText = string.Format("{0:D2}:{1:D2}", minutes, seconds);
		}

		textCountDown.text = displayTimeText;
	}
}
