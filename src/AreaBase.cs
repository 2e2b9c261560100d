/*
 * Base component for a clickable map area button. Awake hooks the required Button's click to an
 * overridable handler. Start subscribes to main menu visibility events and runs a stage status
 * check when a main menu instance exists. SetActiveArea swaps the active and inactive child
 * objects and toggles whether the button can be clicked, leaving the empty virtual hooks for
 * subclasses to fill.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Button))]
public class AreaBase : MonoBehaviour {
    [Header("Active states")]
    public GameObject activeState;
    public GameObject inActiveState;
	
	protected Button buttonArea;

	protected void Awake() {
		buttonArea = gameObject.GetComponent<Button>();

		buttonArea.onClick.AddListener(OnClickButtonSelectArea);
	}

	protected virtual void Start() {
		InitListeners();
	}

	protected virtual void InitListeners() {
		
		if(MainMenu.Instance != null) {
			CheckStageStatus();
		}
		
		EventManager.Instance.AddListener<OnMainMenuVisible>(OnMainMenuVisible);
		EventManager.Instance.AddListener<OnMainMenuInvisible>(OnMainMenuInvisible);
	}

	protected virtual void OnMainMenuVisible(OnMainMenuVisible parameters) {
		
	}

	protected virtual void OnMainMenuInvisible(OnMainMenuInvisible parameters) {
		
	}

	protected virtual void OnClickButtonSelectArea() {

	}

	public virtual void SetActiveArea(bool enable) {
		activeState.SetActive(enable);
		
		inActiveState.SetActive(!enable);
		
		buttonArea.interactable = enable;
	}

	public void SetActiveArea(bool enable, float duration) {
		if(enable) {
			activeState.SetActive(enable);

			// Alpha is reset to 0 so the fade always starts from transparent. The inactive object
			// is hidden only when the fade completes, so both objects show during the fade.
			activeState.GetComponent<CanvasGroup>().alpha = 0;

			activeState.GetComponent<CanvasGroup>().DOFade(enable ? 1 : 0, duration).OnComplete(() => {
				inActiveState.SetActive(!enable);
			});

			buttonArea.interactable = enable;
		} else {
			// Disabling is immediate and ignores duration.
			SetActiveArea(false);
		}
	}

	protected virtual void CheckStageStatus() {
		
	}
	
}
