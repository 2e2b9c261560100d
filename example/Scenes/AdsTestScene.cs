using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The ads test screen (CalbeVanTest): its log Text in a ScrollRect and five buttons wired to its
/// handlers. The OPAds stand-in answers every load and show (see its header).
/// </summary>
public static class AdsTestScene
{
    public static void Build()
    {
        SceneKit.Add<EventSystem>("EventSystem");
        RectTransform canvas = SceneKit.UI("Canvas", null, new Vector2(960, 540), new Vector2(1920, 1080));
        canvas.gameObject.AddComponent<Canvas>();
        CalbeVanTest screen = SceneKit.UI<CalbeVanTest>("AdsTest", canvas, new Vector2(960, 540), new Vector2(1920, 1080));
        ScrollRect scroll = SceneKit.UI<ScrollRect>("Scroll View", screen.transform, new Vector2(960, 700), new Vector2(1600, 600));
        screen.log = SceneKit.UI<Text>("Log", scroll.transform, new Vector2(960, 700), new Vector2(1600, 600));
        string[] names = { "ShowBanner", "HideBanner", "ShowInterstitial", "ShowRewarded", "ClearLog" };
        UnityAction[] actions = { screen.BtnShowBanner, screen.BtnHideBanner, screen.BtnShowInterstitial, screen.BtnShowRewarded, screen.BtnClearLog };
        for (int i = 0; i < names.Length; i++)
        {
            Button button = SceneKit.UI<Button>(names[i], screen.transform, new Vector2(360 + 300 * i, 200), new Vector2(260, 100));
            button.gameObject.AddComponent<Image>();
            button.onClick.AddListener(actions[i]);
        }
    }
}
