// Stand-in for Unity's Camera (UnityEngine), not the real engine: orthographic mapping between the 1920x1080 screen and the world.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        internal static void ResetState() => cameras.Clear();
        internal override void OnAddedInternal() => cameras.Add(this);
        internal override void OnDestroyedInternal() => cameras.Remove(this);

        /// <summary>The live camera tagged "MainCamera", else the first live enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in cameras)
                {
                    if (c.destroyed || c.gameObject.isAsset || !c.isActiveAndEnabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public bool orthographic { get; set; } = true;
        /// <summary>Half the view height in world units.</summary>
        public float orthographicSize { get; set; } = 5f;
        [NonSerialized] float aspectOverride = -1f;
        /// <summary>Screen width / height unless set.</summary>
        public float aspect { get => aspectOverride > 0 ? aspectOverride : (float)Screen.width / Screen.height; set => aspectOverride = value; }

        /// <summary>Screen pixels (z = distance in front of the camera) to world, around the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
        }
    }
}
