using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game HUD menu: the ruby counter that collected rubies fly to, and the vision item's
/// energy bar and on/off button.
/// </summary>
public class GamePlayMenu : Menu<GamePlayMenu>
{
    [Header("Ruby")]
    public Image rubyTargetPosition;

    [Header("Vision Energy")]
    public Image energyProgress;
    public Button buttonEnergy;
    public GameObject energyStatusOn;
    public GameObject energyStatusOff;

    protected override void Start()
    {
        base.Start();
        buttonEnergy.onClick.AddListener(OnClickButtonEnergy);
    }

    private void OnClickButtonEnergy()
    {
        ItemsVisionEnergyManager.Instance.ToggleActiveVisionItem();
    }

    public void SetEnergyProgress(float currentEnergy, float maxEnergy)
    {
        energyProgress.fillAmount = currentEnergy / maxEnergy;
    }

    /// <summary>
    /// Shows the button's on look while the vision item is on, its off look otherwise.
    /// </summary>
    public void SetButtonEnableEnergyStatusUI(bool enable)
    {
        energyStatusOn.SetActive(enable);
        energyStatusOff.SetActive(!enable);
    }

    public override void OnMenuBecameVisible()
    {
    }

    public override void OnMenuBecameInvisible()
    {
    }

    /// <summary>
    /// Left empty so the back button cannot close the HUD in the middle of a level.
    /// </summary>
    public override void OnBackPressed()
    {
    }
}
