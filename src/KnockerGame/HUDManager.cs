/*
 * Spawns floating HUD text for gold and lives changes through SpawnerManager, places it at a world
 * position and starts its HUDText path animation. When this manager's useCommonSettings is on and
 * the prefab's overrideCommonSettings is off, the manager's duration, ease, fade and font size
 * replace the prefab's own values. Otherwise the prefab keeps its own settings.
 */
using DG.Tweening;
using UnityEngine;

namespace KnockerGame
{
    public class HUDManager : InstanceManager<HUDManager>
    {
        public GameObject hudGoldPrefab;
        public GameObject hudLivesPrefab;
        public float hudDuration;
        public Ease easeType;
        public float fadeDuration;
        public float fonSize;

        public void ShowHudGoldText(string text, Vector3 pos)
        {
            ShowText(hudGoldPrefab, text, pos);
        }

        public void ShowHudLivesText(string text, Vector3 pos)
        {
            ShowText(hudLivesPrefab, text, pos);
        }

        void ShowText(GameObject hudTextPrefab, string text, Vector3 position)
        {
            var instance = SpawnerManager.Instance.Instantiate(hudTextPrefab);
            // If the spawned object is inactive, activating it runs HUDText.OnEnable, which
            // fetches the TextMeshPro that Execute reads.
            if (!instance.gameObject.activeInHierarchy)
            {
                instance.gameObject.SetActive(true);
            }
            instance.gameObject.transform.position = position;
            var hudText = instance.GetComponent<HUDText>();
            if (useCommonSettings && !hudText.overrideCommonSettings)
            {
                hudText.duration = hudDuration;
                hudText.easeType = easeType;
                hudText.fadeOutDuration = fadeDuration;
            }
            hudText.Execute();
            var textMesh = instance.GetComponent<TMPro.TextMeshPro>();
            textMesh.text = text;
            if (useCommonSettings && !hudText.overrideCommonSettings)
            {
                textMesh.fontSize = fonSize;
            }
        }
    }
}
