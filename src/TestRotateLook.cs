using UnityEngine;

public class TestRotateLook : MonoBehaviour
{
    public float speed = 10f;
    void Update()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Points away from the cursor, since the direction is from the cursor to the object.
        Vector3 direction = (this.gameObject.transform.position - point).normalized;
        Quaternion to = Quaternion.LookRotation(direction, Vector3.forward);
        // Zeroing x and y keeps only the z rotation for a 2D view; the quaternion is not
        // renormalized afterwards.
        to.x = 0;
        to.y = 0;
        this.gameObject.transform.rotation = to;
        // Moves along the object's up axis, in world space, each frame at speed units per second.
        this.gameObject.transform.Translate(transform.up.normalized * Time.deltaTime * speed, Space.World);
    }
}
