/*
 * Projectile that flies in a fixed direction at constant speed, after StartMoving rotates it to
 * face that direction. Each frame it overlap-tests its rotated, scaled box against
 * layerCheckCollider and hides on any hit. It hurts the player only when the hit object is on the
 * Bound layer.
 */
using UnityEngine;

/// <summary>
///     Projectile with no acceleration, move by direction
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class ProjectileMoveByDirection : DamageableEntity
{
    public LayerMask layerCheckCollider;
    public Vector2 moveDirection;
    private bool IsActive;
    private BoxCollider2D projectileBoxCollider;
    private void Awake()
    {
        projectileBoxCollider = gameObject.GetComponent<BoxCollider2D>();
    }

    public override void StartMoving()
    {
        base.StartMoving();
        HA_RotateHelper.Instance.RotateByDirection(gameObject, moveDirection);
        IsActive = true;
    }

    public override void Update()
    {
        base.Update();
        if (!IsActive) return;

        Moving();
        CheckCollider();
    }

    protected virtual void Moving()
    {
        // Normalizing removes the direction's length: (3,4) with speed 5 moves 3 units right and 4
        // up per second.
        var deltaMove = moveDirection.normalized * speed * Time.deltaTime;
        gameObject.transform.Translate(deltaMove, Space.World);
    }

    protected virtual void CheckCollider()
    {
        Vector2 origin = projectileBoxCollider.bounds.center;
        var angle = gameObject.transform.rotation.eulerAngles.z;
        var size = CommonHelper.Instance.GetBoxColliderSizeWithScale(projectileBoxCollider, gameObject);
        var hit = Physics2D.BoxCast(origin, size, angle, Vector2.zero, 0, layerCheckCollider.value);
        if (hit)
        {
            HurtPlayer(hit);
            Hide();
        }
    }

    protected virtual void HurtPlayer(RaycastHit2D hit)
    {
        // Hits on other layers in the mask still hide the projectile but deal no damage.
        if (hit.collider.gameObject.layer != LayerMask.NameToLayer("Bound")) return;
        player.Hurt(damage, shieldPenetration);
        player.CreateBloodExp();
        player.CreateSmoke(gameObject.transform.position);
    }

    protected override void OnTakeDamage()
    {
        base.OnTakeDamage();
        SlowDown();
    }

    public override void Hide()
    {
        base.Hide();
        // Clearing IsActive stops further movement and collision tests.
        IsActive = false;
    }
}
