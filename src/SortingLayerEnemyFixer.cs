/*
 * Sets sortingOrder to the negated screen y of the sprite's bottom edge, so sprites lower on
 * screen draw on top. This runs in Start and then every Update while IsUpdateFixing is true;
 * OnEnable clears the flag for static objects.
 */
using UnityEngine;

public class SortingLayerEnemyFixer : MonoBehaviour
{
	public bool IsUpdateFixing = true;
	private SpriteRenderer spriteRenderer;

	private void Start()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		FixSortingLayer();
	}

	private void OnEnable()
	{
		if (gameObject.isStatic)
		{
			IsUpdateFixing = false;
		}
	}

	private void Update()
	{
		if (!IsUpdateFixing)
		{
			return;
		}

		FixSortingLayer();
	}

	void FixSortingLayer()
	{
		// The cast truncates before negating: a bottom edge at screen y 300.7 becomes 300, giving
		// order -300.
		spriteRenderer.sortingOrder = (int)Camera.main.WorldToScreenPoint(spriteRenderer.bounds.min).y * -1;
	}
}
