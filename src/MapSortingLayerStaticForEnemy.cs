/*
 * Every half second, an overlap box cast over this object's BoxCollider2D area, rotated by its z
 * angle, finds colliders on checkingLayermask. Each collider is handled once, tracked by instance
 * id in changedEnemys. If it carries a BaseEnemy whose enemyType matches, that enemy's
 * SortingLayerEnemyFixer is disabled and its SpriteRenderer gets the fixed sortingLayer and
 * sortingOrder. Awake caches the collider before the Start loop first uses it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapSortingLayerStaticForEnemy : MonoBehaviour
{
    public LayerMask checkingLayermask;
    public EnemyType enemyType;

    [UnityEditorHelper.SortingLayer]
    public int sortingLayer;

    public int sortingOrder;
    private BoxCollider2D checkCollider;
    /// <summary>
    /// Keys are collider instance ids and the stored value is always 0, so only key presence
    /// matters.
    /// </summary>
    private Dictionary<int, int> changedEnemys = new Dictionary<int, int>();

    private void Awake()
    {
        checkCollider = gameObject.GetComponent<BoxCollider2D>();
    }

    private IEnumerator Start()
    {
        while (true)
        {
            var hits = GetCollisions();
            if (hits.Length > 0)
            {
                for (int index = 0; index < hits.Length; index++)
                {
                    if (changedEnemys.ContainsKey(hits[index].collider.GetInstanceID()))
                    {
                        continue;
                    }

                    // The id is recorded before the type check, so a collider whose enemy has
                    // another type is never checked again.
                    changedEnemys.Add(hits[index].collider.GetInstanceID(), 0);
                    ChangeSortingLayer(hits[index].collider.gameObject);
                }
            }

            // Polling every 0.5 s means a newly overlapping enemy may keep its old sorting for up
            // to half a second.
            yield return new WaitForSeconds(0.5f);
        }
    }

    private RaycastHit2D[] GetCollisions()
    {
        Vector2 checkPosition = checkCollider.bounds.center;
        float angle = gameObject.transform.rotation.eulerAngles.z;

        Vector2 checkSize = CommonHelper.Instance.GetBoxColliderSizeWithScale(checkCollider, gameObject);
        // A zero direction and zero distance make the cast an overlap test at the current
        // position.
        return Physics2D.BoxCastAll(checkPosition, checkSize, angle, Vector2.zero, 0, checkingLayermask.value);
    }

    private void ChangeSortingLayer(GameObject target)
    {
        var enemy = target.gameObject.GetComponent<BaseEnemy>();
        if (enemy != null)
        {
            if (enemy.enemyType != enemyType)
            {
                return;
            }

            //fix sortign layer
            enemy.GetComponent<SortingLayerEnemyFixer>().enabled = false;
            // With the fixer disabled, these values stay in place instead of being overwritten
            // every frame.
            SetSpriteSortingLayer(enemy.GetComponent<SpriteRenderer>());
        }
    }

    private void SetSpriteSortingLayer(SpriteRenderer spriteRenderer)
    {
        spriteRenderer.sortingLayerID = sortingLayer;
        spriteRenderer.sortingOrder = sortingOrder;
    }
}
