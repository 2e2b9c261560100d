/*
 * Ballistic projectile. Each frame while active, it adds gravity to its velocity, moves, and
 * overlap-tests its rotated, scaled box against layerCheckCollider. It hides itself on any hit but
 * hurts the player only when the hit object is on the Bound layer.
 */
using UnityEngine;

/// <summary>
///     Projectile fly to target by Free Fall.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class ProjectileFreeFallToPlayer : DamageableEntity
{
    public LayerMask layerCheckCollider;
    /// <summary>
    /// Launch velocity, set in code before StartMoving. Moving changes this field every frame.
    /// </summary>
    [HideInInspector] public Vector3 velocity;
    private bool IsActive;
    private BoxCollider2D projectileBoxCollider;
    private float currentSpeed;
    private Vector3 currentVelocity;

    private float gravity = 9.8f;

    private void Awake()
    {
        projectileBoxCollider = gameObject.GetComponent<BoxCollider2D>();
    }

    public override void StartMoving()
    {
        base.StartMoving();
        currentVelocity = velocity;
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
        // Explicit Euler step: with 0.02 s frames, the vertical speed falls by 0.196 each frame.
        velocity.y -= gravity * Time.deltaTime;
        gameObject.transform.position += velocity * Time.deltaTime;
    }

    protected virtual void CheckCollider()
    {
        Vector2 origin = projectileBoxCollider.bounds.center;
        var angle = gameObject.transform.rotation.eulerAngles.z;
        var size = CommonHelper.Instance.GetBoxColliderSizeWithScale(projectileBoxCollider, gameObject);
        // A cast distance of zero turns the BoxCast into an overlap test of the box where it is
        // now.
        var hit = Physics2D.BoxCast(origin, size, angle, Vector2.zero, 0, layerCheckCollider.value);
        if (hit)
        {
            HurtPlayer(hit);
            Hide();
        }
    }

    protected virtual void HurtPlayer(RaycastHit2D hit)
    {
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
        // Clearing IsActive stops Update from moving or testing the projectile again.
        base.Hide();
        IsActive = false;
    }
}
