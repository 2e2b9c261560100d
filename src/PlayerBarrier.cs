/*
 * Mirrors player health and shield on a barrier sprite. InitBarrier replaces the children with a
 * spawned barrier and caches its Animator and SpriteRenderer. Health events pick a state from
 * percentage thresholds and play State_01 to State_03. Any drop in health or shield tints the
 * sprite red or the shield colour for 0.2 s, then sets it back to white. Listeners are added in
 * Awake and removed in OnDestroy, and events that arrive before InitBarrier only log an error.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerBarrier : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the WEAK threshold and index 1 the BROKEN threshold, in percent. Index 1 is
	/// checked first, so it should be the lower value.
	/// </summary>
	[Header("Configs")]
	public int[] barieHealthPercentLevel = new int[2] { 50, 20 };

	private Animator animator;
	private SpriteRenderer playerBarrierRenderer;
	/// <summary>
	/// Replaced in Awake by the colour parsed from the hex string.
	/// </summary>
	private Color shieldEffColor = Color.cyan;
	private IEnumerator coroutineTakeDamageColor;
	private PlayerBarrierState _barrierState;
	private bool IsInited;

	private void Awake()
	{
		RegisterEvents();

		ColorUtility.TryParseHtmlString("#54BDEDFF", out shieldEffColor);

	}

	private void RegisterEvents()
	{
		EventManager.Instance.AddListener<OnPlayerHealthChange>(OnPlayerHealthChange);
		EventManager.Instance.AddListener<OnPlayerShieldChange>(OnPlayerShieldChange);
	}

	private void RemoveEvents()
	{
		EventManager.Instance.RemoveListener<OnPlayerHealthChange>(OnPlayerHealthChange);
		EventManager.Instance.RemoveListener<OnPlayerShieldChange>(OnPlayerShieldChange);
	}


	private void OnDestroy()
	{
		RemoveEvents();
	}

	public void InitBarrier(GameObject barrierAppear)
	{
		// Clears any earlier barrier so only the new one sits under this object.
		RemoveAllChild();
		var barrie = SpawnerManager.Instance.Instantiate(barrierAppear);
		barrie.transform.parent = gameObject.transform;
		barrie.transform.localPosition = Vector3.zero;

		animator = barrie.GetComponent<Animator>();
		playerBarrierRenderer = barrie.GetComponent<SpriteRenderer>();
		// Event handlers and ResetBarie check this flag because animator and playerBarrierRenderer
		// are null until this point.
		IsInited = true;
	}

	private void RemoveAllChild()
	{
		foreach (Transform child in gameObject.transform)
		{
			Destroy(child.gameObject);
		}
	}

	public void ResetBarie()
	{
		if (!IsInited)
		{
			return;
		}

		// Plays State_01 but leaves _barrierState as it is, so a later health event for the same
		// state will not replay its animation.
		PlayAnimationBarrierState(1);
		playerBarrierRenderer.color = Color.white;
	}

	private void OnPlayerHealthChange(OnPlayerHealthChange parameters)
	{
		if (!IsInited)
		{
			Debug.LogError("Player Barrie is not inited!");
			return;
		}

		#region update barrier state
		ChangeBarrierByHealth(parameters.currentHealth, parameters.maxHealth);
		#endregion

		#region update barrier effects
		// Heals and zero changes only update the state, with no tint.
		if (parameters.changeValue >= 0) //case heal
		{
			return;
		}

		// Tweens to red over 0.2 s, then snaps back to white when the tween completes.
		playerBarrierRenderer.DOColor(Color.red, 0.2f).OnComplete(() =>
		{
			playerBarrierRenderer.color = Color.white;
		});
		#endregion
	}

	private void OnPlayerShieldChange(OnPlayerShieldChange parameters)
	{
		if (!IsInited)
		{
			Debug.LogError("Player Barrie is not inited!");
			return;
		}

		if (parameters.changeValue >= 0)
		{
			return;
		}

		playerBarrierRenderer.DOColor(shieldEffColor, 0.2f).OnComplete(() =>
		{
			playerBarrierRenderer.color = Color.white;
		});
	}

	/// <summary>
	/// Stops a running flash before starting a new one, so two flashes never interleave their
	/// colour changes.
	/// </summary>
	private void ShowBarieTakeDamageColor()
	{
		if (coroutineTakeDamageColor != null)
		{
			StopCoroutine(coroutineTakeDamageColor);
		}

		coroutineTakeDamageColor = IE_DoTakeDamageColor();
		StartCoroutine(coroutineTakeDamageColor);
	}

	private IEnumerator IE_DoTakeDamageColor()
	{
		playerBarrierRenderer.color = Color.red;
		yield return new WaitForSeconds(0.2f);
		playerBarrierRenderer.color = Color.white;
	}

	private void ChangeBarrierByHealth(float currentHealth, float maxHealth)
	{
		var currentHealthPercentage = GetCurrentHealthPercentage(currentHealth, maxHealth);
		// For example, 30 of 100 health is 30%, which is above 20 but at most 50, so the state is
		// WEAK.
		if (currentHealthPercentage <= barieHealthPercentLevel[1])
		{
			ChangeBarrier(PlayerBarrierState.BROKEN);
		}
		else if (currentHealthPercentage <= barieHealthPercentLevel[0])
		{
			ChangeBarrier(PlayerBarrierState.WEAK);
		}
		else
		{
			ChangeBarrier(PlayerBarrierState.NORMAL);
		}
	}
	private float GetCurrentHealthPercentage(float currentHealth, float maxHealth)
	{
		// For example, 45 / 150 * 100 = 30.
		return currentHealth / maxHealth * 100;
	}

	private void ChangeBarrier(PlayerBarrierState state)
	{
		// A repeated state returns early so its animation is not restarted on every health event.
		if (_barrierState == state)
		{
			return;
		}

		_barrierState = state;
		switch (state)
		{
			case PlayerBarrierState.NORMAL:
				SwitchPlayerBarrier(1);
				break;
			case PlayerBarrierState.WEAK:
				SwitchPlayerBarrier(2);
				break;
			case PlayerBarrierState.BROKEN:
				SwitchPlayerBarrier(3);
				break;
		}
	}

	private void SwitchPlayerBarrier(int index)
	{
		// ChangeBarrier only passes 1, 2 or 3.
		if (index > 3)
		{
			Debug.LogError("Only have 3 barriers");
			return;
		}

		PlayAnimationBarrierState(index);
	}

	private void PlayAnimationBarrierState(int index)
	{
		// Index 2 gives "State_02".
		string animationName = string.Format("State_0{0}", index);

		animator.Play(animationName, -1, 0f);
	}
}
