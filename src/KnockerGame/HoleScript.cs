using System.Collections;
using UnityEngine;

namespace KnockerGame
{
    /// <summary>
    /// A hole zombies pop out of. While the round plays it holds one Enemy at a time: after a
    /// random pause it spawns a random prefab, which the pool takes back once it has sunk again.
    /// colliderMask is the hole's open area, the only part of a zombie a tap can reach.
    /// </summary>
    public class HoleScript : MonoBehaviour
    {
        public GameObject[] enemyPrefabs;
        public BoxCollider2D colliderMask;
        public Vector2 intervalSpawn = new Vector2(0.5f, 2f);

        private Enemy currentEnemy;

        private IEnumerator Start()
        {
            while (true)
            {
                yield return new WaitUntil(() => currentEnemy == null && GameManager.Instance.IsPlaying);
                yield return new WaitForSeconds(Random.Range(intervalSpawn.x, intervalSpawn.y));
                if (GameManager.Instance.IsPlaying)
                {
                    Spawn();
                }
            }
        }

        private void Spawn()
        {
            GameObject enemyObj = SpawnerManager.Instance.Instantiate(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)]);
            // Keeps the local offset the enemy's OnEnable gave it, now under this hole.
            enemyObj.transform.SetParent(transform, false);

            currentEnemy = enemyObj.GetComponent<Enemy>();
            currentEnemy.hole = this;
            currentEnemy.colliderMask = colliderMask;
            currentEnemy.OnHit = GameManager.Instance.HandleEnemyHit;
            currentEnemy.OnAnimCompleted = HandleEnemyAnimCompleted;
            GameManager.Instance.ApplyCommonSettings(currentEnemy);
        }

        /// <summary>
        /// The enemy turns its colliders back on after this returns, which finds none on an inactive
        /// object: the pool takes it back a frame later, so a reused zombie can be hit again.
        /// </summary>
        private void HandleEnemyAnimCompleted(Enemy enemy)
        {
            currentEnemy = null;
            StartCoroutine(Despawn(enemy.gameObject));
        }

        private IEnumerator Despawn(GameObject enemyObj)
        {
            yield return null;
            SpawnerManager.Instance.Destroy(enemyObj);
        }
    }
}
