// Stand-in for Unity's Resources and TextAsset (UnityEngine), not the real engine: text files under <app dir>/Resources/.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); name = ""; }
        internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public byte[] bytes => (byte[])data.Clone();
        public long dataSize => data.Length;
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly string[] extensions = { ".txt", ".json", ".bytes", ".csv", ".xml", "" };

        /// <summary>A TextAsset for the file at path (no extension) under the Resources folder; null when missing.</summary>
        public static Object Load(string path)
        {
            string root = Path.Combine(System.AppContext.BaseDirectory, "Resources");
            foreach (string ext in extensions)
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(path));
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object Load(string path, System.Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Complete(); return op; }
        public static void UnloadAsset(Object asset) { }
    }
}
