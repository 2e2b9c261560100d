using UnityEngine;

public class SpineSortingLayerEnemyFixer : MonoBehaviour
{
	private MeshRenderer spineAnimation;
	private void Start()
	{
		spineAnimation = gameObject.GetComponent<MeshRenderer>();
		FixSortingLayer();
	}

	private void Update()
	{
		// Static objects keep the order set in Start.
		if (gameObject.isStatic)
		{
			return;
		}

		FixSortingLayer();
	}

	void FixSortingLayer()
	{
		var spineRender = spineAnimation.GetComponent<MeshRenderer>();
		// A mesh bottom edge at screen y 300 gives order -300.
		spineRender.sortingOrder = (int)Camera.main.WorldToScreenPoint(spineAnimation.bounds.min).y * -1;
	}
}
