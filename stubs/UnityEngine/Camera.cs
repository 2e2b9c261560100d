// Stand-in for Unity's Camera (UnityEngine), not the real engine: orthographic mapping between a 1920x1080 screen and the world.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) => origin + direction * d;
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        internal static void ResetState() => cameras.Clear();
        internal override void OnAddedInternal() { if (!gameObject.isAsset) cameras.Add(this); }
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
        public static Camera current => main;
        public static Camera[] allCameras => cameras.FindAll(c => !c.destroyed && c.isActiveAndEnabled).ToArray();
        public static int allCamerasCount => allCameras.Length;

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        [NonSerialized] float aspectOverride = -1f;
        /// <summary>Screen width / height unless set (ResetAspect clears it).</summary>
        public float aspect { get => aspectOverride > 0 ? aspectOverride : (float)Screen.width / Screen.height; set => aspectOverride = value; }
        public void ResetAspect() => aspectOverride = -1f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
        float halfHeight => orthographicSize;
        float halfWidth => orthographicSize * aspect;

        /// <summary>Screen pixels (z = distance in front of the camera) to world.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * halfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * halfHeight, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (2 * halfWidth) + 0.5f) * Screen.width, ((w.y - c.y) / (2 * halfHeight) + 0.5f) * Screen.height, w.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward);
        public void Render() { }
    }
}
