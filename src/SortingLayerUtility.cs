using UnityEngine;

public class SortingLayerUtility : MonoBehaviour {

    [UnityEditorHelper.SortingLayer]
    public int layerId;

    public int layerOrder = 100;

    public void SetSortingLayer()
    {
        GetComponent<TMPro.TextMeshPro>().sortingLayerID = layerId;
        GetComponent<TMPro.TextMeshPro>().sortingOrder = layerOrder;
    }

    /// <summary>
    /// The layer and order are also applied while the object is selected in the editor, so they
    /// show without entering play mode.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        SetSortingLayer();
    }

    // Use this for initialization
    void Start () {
        SetSortingLayer();
    }
}
