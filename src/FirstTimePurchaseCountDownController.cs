using UnityEngine;


/// <summary>
/// Shows disableObject while the offer counts down and enableObject once it has ended or is waiting
/// to reopen. After a purchase neither object is touched.
/// </summary>
public class FirstTimePurchaseCountDownController : MonoBehaviour
{
    public CountDownUI countDownUI;
    public GameObject disableObject;
    public GameObject enableObject;

    private void OnEnable()
    {
        //Nguoi choi da nua, khong goi FirstTimePurchase nua
        if (IsPurchased())
            return;

        SetActiveEnableObject(false);
        SetActiveDisableObject(true);
        CheckReOpen();
    }

    private bool IsPurchased()
    {
        // Any stored value above zero counts as bought.
        int isPurchased = PlayerPrefsManager.GetInt("first_time_purchase", 0);
        return isPurchased > 0;
    }

    private void CheckReOpen()
    {
        //CHECK: Thoi gian ket thuc so voi thoi gian hien tai
        //Neu thoi gian ket thuc < thoi gian hien tai => Mo lai goi FirstTimePurchase (lan 2)
        //Neu thoi gian ket thuc > thoi gian hien tai => Tiep tuc dem nguoc FirstTimePurchase
        if (GetTimeLeft() > 0)
        {
            StartCountDown();
            return;
        }

        var nextReOpenTimeStamp = PlayerPrefsManager.GetFirstTimePurchaseReopenTimeStamp();
        var currentTimeStamp = HAUtilities.Instance.GetCurrentTimeStamp();

        // Once the reopen time has passed, a new end stamp is saved so the offer runs a second
        // full duration.
        if (currentTimeStamp >= nextReOpenTimeStamp)
        {
            ResetTimeLeft();
            StartCountDown();
            return;
        }

        SetActiveEnableObject(true);
        SetActiveDisableObject(false);
    }

    private void ResetTimeLeft()
    {
        var currentTimeStamp = HAUtilities.Instance.GetCurrentTimeStamp();

        var duration = RemoteSettingsConfig.FirstTimePurchaseDuration;
        var future = currentTimeStamp + duration;

        PlayerPrefsManager.SetFirstTimePurchaseTimeStampToEnd(future);
    }

    private void StartCountDown()
    {
        var timeLeft = GetTimeLeft();
        //Neu thoi gian dem nguoc <= 0 tuc :qua gio, ket thuc FirstTimePurchase, xy ly lan mo moi
        if (timeLeft <= 0)
        {
            HandleOverTime();
            return;
        }

        countDownUI.StartCountDown(timeLeft, HandleOverTime);
    }

    private void HandleOverTime()
    {
        SetActiveDisableObject(false);
        SetActiveEnableObject(true);

        // Each call moves the reopen stamp to now plus the reopen duration.
        CalculateReOpenTimeStamp();
    }

    private void SetActiveEnableObject(bool enable)
    {
        if (enableObject == null)
            return;

        enableObject.SetActive(enable);
    }

    private void SetActiveDisableObject(bool enable)
    {
        if (disableObject == null)
            return;

        disableObject.SetActive(enable);
    }

    private void CalculateReOpenTimeStamp()
    {
        var currentTimeStamp = HAUtilities.Instance.GetCurrentTimeStamp();
        currentTimeStamp += RemoteSettingsConfig.FirstTimePurchaseReOpenDuration;
        PlayerPrefsManager.SetFirstTimePurchaseReOpenTimeStamp(currentTimeStamp);
    }

    /// <summary>
    /// Returns the time left in timestamp units, or 0 once the end stamp is reached.
    /// </summary>
    private int GetTimeLeft()
    {
        var value = 0;

        var fromSavedData = PlayerPrefsManager.GetFirstTimePurchaseTimeStampToEnd();
        var now = HAUtilities.Instance.GetCurrentTimeStamp();

        //Neu do la lan khoi tao time stamp, tinh toan lai fist time purchase duration ma nguoi choi se dc hien thi FTP
        if (fromSavedData < 0)
        {
            value = RemoteSettingsConfig.FirstTimePurchaseDuration;
            fromSavedData = now + value;
            PlayerPrefsManager.SetFirstTimePurchaseTimeStampToEnd(fromSavedData);
        }
        else if (now < fromSavedData)
        {
            // With the end stamp at 4600 and now at 4000, this returns 600.
            value = (int) (fromSavedData - now);
        }

        return value;
    }
}
