/*
 * Editor helpers that give objects a chosen scale, measured either in another transform's space or
 * in world space.
 */
using UnityEngine;

public class SetWorldScale : MonoBehaviour
{
    public GameObject[] objs;
    public Transform parent;
    public Vector3 scaleValue;

    public SetWorldScale()
    {
    }


    [EditorButton]
    public void SetScaleGameObject()
    {
        foreach (GameObject go in objs)
        {
            // Reparenting keeps the world scale. Setting localScale under parent and then moving
            // back leaves each object at parent's scale times scaleValue.
            Transform originalParent = go.transform.parent;
            go.transform.parent = parent;
            go.transform.localScale = scaleValue;
            go.transform.parent = originalParent;
        }
    }

    public void SetGlobalScale(Transform trans, Vector3 globalScale)
    {
        // Resetting to one makes lossyScale equal the inherited scale. For example, an inherited
        // scale of (2,2,2) and a target of (1,1,1) give a local scale of (0.5,0.5,0.5).
        trans.localScale = Vector3.one;
        trans.localScale = new Vector3(globalScale.x / trans.lossyScale.x,
            globalScale.y / trans.lossyScale.y,
            globalScale.z / trans.lossyScale.z);
    }
}
