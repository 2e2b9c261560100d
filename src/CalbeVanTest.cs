/*
 * A test harness for the ad system. Start builds one listener that logs every ad event and
 * preloads four placements. Each button shows or hides one placement, and ShowLog echoes each
 * message to the console and to an on-screen scrolling text log.
 */
using OPAds;
using UnityEngine;
using UnityEngine.UI;

public class CalbeVanTest : MonoBehaviour
{
	public Text log;
	private AdListenerContainer adListener;
	private int i;

	private void Start()
	{
		// One listener instance is shared by all four loads and by the banner show, so every event
		// from those calls reaches the same log.
		this.adListener = new AdListenerContainer
		{
			OnInitialize = delegate(AdNetwork network)
			{
				this.ShowLog(network + " - Initialized");
				this.ShowLog(network + " active " + AdsController.Instance.AdPlacementConfigs[network].isEnable);
			},
			OnAdLoaded = delegate(AdNetwork network, AdPlacement placement)
			{
				this.ShowLog(network + " - Loaded: " + placement);
			},
			OnAdStarted = delegate(AdNetwork network, AdPlacement placement)
			{
				this.ShowLog(network + " - Started: " + placement);
			},
			OnAdFailedToLoad = delegate(AdNetwork network, AdPlacement placement)
			{
				this.ShowLog(network + " - Fail to load: " + placement);
			},
			OnAdCompleted = delegate(AdNetwork network, AdPlacement placement, AdEndedEventArgs args)
			{
				this.ShowLog(network + " - Completed: " + placement + " - Finish: " + args.IsCompletedView);
			}
		};
		AdsController.Instance.Load(AdPlacement.FinishLevel, this.adListener);
		AdsController.Instance.Load(AdPlacement.X2Victory, this.adListener);
		AdsController.Instance.Load(AdPlacement.Revive, this.adListener);
		AdsController.Instance.Load(AdPlacement.FinishComboMode, this.adListener);
	}

	public void BtnShowBanner()
	{
		AdsController.Instance.ShowAd(AdPlacement.FinishComboMode, this.adListener);
	}

	public void BtnHideBanner()
	{
		AdsController.Instance.HideAd(AdPlacement.FinishComboMode);
	}

	public void BtnShowInterstitial()
	{
		AdsController.Instance.ShowAd(AdPlacement.FinishLevel, null);
	}

	public void BtnShowRewarded()
	{
		// Post-increment uses the old value, so presses alternate: i=0 picks Revive, i=1 picks
		// X2Victory, i=2 picks Revive again.
		AdsController.Instance.ShowAd((this.i++ % 2 != 0) ? AdPlacement.X2Victory : AdPlacement.Revive, null);
	}

	public void BtnClearLog()
	{
		this.log.text = string.Empty;
	}

	private void ShowLog(string message)
	{
		Debug.Log(message);
		this.log.text += message + "\n";
		// A normalized position of (0,0) scrolls to the bottom, keeping the newest line in view.
		GetComponentInChildren<ScrollRect>().normalizedPosition = new Vector2(0f, 0f);
	}
}
