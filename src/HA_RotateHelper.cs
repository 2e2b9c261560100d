/*
 * Turns 2D objects about the z axis toward a direction or a point. LookAtDestination turns a
 * target position into a direction, RotateByDirection turns that into an angle, and RotateByAngle
 * eases the current rotation toward the angle on each call, so it is meant to be called every
 * frame.
 */
using UnityEngine;

public class HA_RotateHelper {

    private static HA_RotateHelper _Instance;
    public static HA_RotateHelper Instance {
        get {
            if (_Instance == null) {
                _Instance = new HA_RotateHelper();
            }
            return _Instance;
        }
    }

    public enum RotationArrow {
        Right, Up
    }

    public float GetAngleByDirection(Vector2 direction, RotationArrow rotationArrow = RotationArrow.Up) {
        float angle;
        if(rotationArrow == RotationArrow.Up) {
            // Gives the angle that aims the local +y axis along the direction; (1,0) gives -90.
            angle = -Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
        } else {
            //default RotationArrow.Right
            angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        }
        return angle;
    }

    public void RotateByAngle(GameObject gameObject, float angle) {
        // Quaternion.Lerp clamps t to 1, so once a frame takes longer than 1/360 s the rotation
        // snaps straight to the target.
        gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, Quaternion.Euler(0f, 0f, angle), 360f * Time.deltaTime);
    }

    public void RotateByDirection(GameObject gameObject, Vector2 direction, float extra = 0f) {
        // Always uses the Up arrow convention.
        float angle = GetAngleByDirection(direction) + extra;
        RotateByAngle(gameObject, angle);
    }

    public void LookAtDestination(GameObject gameObj, Vector2 destination, float extra = 0f) {
        Vector2 dir = destination - (Vector2)gameObj.transform.position;
        Instance.RotateByDirection(gameObj, dir, extra);
    }

}
