// Stand-in for Unity's Resources and TextAsset (UnityEngine), not the real engine: text files under <app dir>/Resources/.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); name = ""; }
        internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }
        /// <summary>UTF-8, without a byte-order mark.</summary>
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public byte[] bytes => (byte[])data.Clone();
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly string[] extensions = { ".txt", ".json", ".bytes", "" };

        /// <summary>A TextAsset of the file at path (no extension; .txt, .json, .bytes or none) under the Resources folder; null when missing.</summary>
        public static Object Load(string path)
        {
            foreach (string ext in extensions)
            {
                string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
