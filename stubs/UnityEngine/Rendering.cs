// Stand-in for Unity's rendering types (UnityEngine: Texture, Sprite, Material, Renderer, SpriteRenderer, Canvas, CanvasGroup, Gizmos), not the real engine.
// Nothing is drawn: these hold the data the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
        /// <summary>Takes a PNG's size from its header; JPEG data keeps the size. False for anything else (only PNG and JPEG decode).</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 2) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                return true;
            }
            return data[0] == 0xFF && data[1] == 0xD8;
        }
    }

    public class RenderTexture : Texture { }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>In pixels from the rect's corner.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        /// <summary>pivot is normalized (0..1) as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetFloat(string n, float v) => props[n] = v;
        public float GetFloat(string n) => props.TryGetValue(n, out object v) && v is float f ? f : 0f;
        public void SetColor(string n, Color v) => props[n] = v;
        public Color GetColor(string n) => props.TryGetValue(n, out object v) && v is Color c ? c : Color.white;
    }

    public class Renderer : Component
    {
        static readonly List<string> sortingLayers = new List<string> { "Default" };
        bool enabledField = true;
        Material materialField;
        [NonSerialized] bool instanced;
        public bool enabled { get => enabledField; set => enabledField = value; }
        public int sortingOrder { get; set; }
        /// <summary>Sorting layers are numbered in order of first use by name ("Default" is 0).</summary>
        public int sortingLayerID { get; set; }
        public string sortingLayerName
        {
            get => sortingLayerID >= 0 && sortingLayerID < sortingLayers.Count ? sortingLayers[sortingLayerID] : "";
            set { int i = sortingLayers.IndexOf(value); if (i < 0) { sortingLayers.Add(value); i = sortingLayers.Count - 1; } sortingLayerID = i; }
        }
        public Material sharedMaterial { get => materialField; set => materialField = value; }
        /// <summary>The renderer's own copy of its material (made on first access, as in Unity).</summary>
        public Material material
        {
            get { if (materialField != null && !instanced) { materialField = new Material(materialField); instanced = true; } return materialField; }
            set { materialField = value; instanced = true; }
        }
        /// <summary>
        /// This base renderer, and so MeshRenderer, reports a zero-size box at the transform's
        /// position, where Unity gives the drawn mesh's extent.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        /// <summary>The sprite's box placed by the transform (scale taken absolute, rotation ignored).</summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Bounds b = sprite.bounds; Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 1)));
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public int sortingOrder { get; set; }
        public float scaleFactor { get; set; } = 1f;
        /// <summary>A root canvas covers the screen: centred at (960, 540), 1920x1080, so its children's positions are screen pixels.</summary>
        internal override void OnAddedInternal()
        {
            // This runs once when the canvas is added, before any renderMode is set, so a
            // WorldSpace root canvas also gets the screen's size and position, which Unity does
            // only for screen-space canvases.
            if (transform.parent != null) return;
            RectTransform rt = (RectTransform)transform;
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    /// <summary>Editor drawing helpers: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class Graphics
    {
        /// <summary>
        /// dest is left unchanged here; Unity copies source into it, through mat when one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
