/*
 * Sets the MeshRenderer's sortingOrder to the negated screen y of its bottom edge, once in Start
 * and then every frame unless the object is static.
 */
using UnityEngine;

public class SpineSortingLayerEnemyFixer : MonoBehaviour
{
	private MeshRenderer meshRenderer;
	private void Start()
	{
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		FixSortingLayer();
	}

	private void Update()
	{
		if (gameObject.isStatic)
		{
			return;
		}

		FixSortingLayer();
	}

	void FixSortingLayer()
	{
		var spineRender = meshRenderer.GetComponent<MeshRenderer>();
		// For example, a bottom edge at screen y 120.4 truncates to 120 and gives order -120.
		spineRender.sortingOrder = (int)Camera.main.WorldToScreenPoint(meshRenderer.bounds.min).y * -1;
	}
}
