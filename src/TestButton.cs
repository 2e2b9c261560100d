/*
 * Logs the owning object's name each time this component is disabled.
 */
using UnityEngine;

public class TestButton : MonoBehaviour
{
    public TestButton()
    {
    }
    private void OnDisable()
    {
        Debug.Log($"Disable this button: {this.gameObject.name}");
    }
}
