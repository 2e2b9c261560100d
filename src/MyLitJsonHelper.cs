using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Class helper cho việc xử lý save, load file, chuyển dạng bằng LitJson
/// </summary>
public class MyLitJsonHelper
{
    #region Singleton
    private static MyLitJsonHelper _instance = null;

    /// <summary>
    /// Property Getter của Singleton pattern
    /// </summary>
    public static MyLitJsonHelper Intance{
        get{
            if(_instance == null){
                _instance = new MyLitJsonHelper();
            }
            return _instance;
        }
    }
    #endregion

    /// <summary>
    /// Convert Object thành text Json (hỗ trợ save data.)
    /// </summary>
    /// <returns>The json text of object.</returns>
    /// <param name="obj">Object.</param>
    public StringBuilder GetJsonTextOfObject(object obj) {
        // The builder is returned rather than a string, so callers must call ToString before
        // saving.
        StringBuilder sb = new StringBuilder ();
        JsonWriter writer = new JsonWriter (sb);
        // PrettyPrint makes the output indented, one member per line.
        writer.PrettyPrint = true;
        JsonMapper.ToJson(obj, writer);
        return sb;
    }

    /// <summary>
    /// Lưu Json text tới folder được đưa vào.
    /// </summary>
    /// <param name="savePath">Save path.</param>
    /// <param name="jsonText">Json text.</param>
    public void SaveJsonTextToFile(string savePath, string jsonText) {
        // Creates the file or overwrites it; the folder must already exist.
        File.WriteAllText(savePath, jsonText);
    }

    public JsonData GetJsonDataFromResourcesFolder(string filePath)
    {
        // Resources.Load takes a path relative to a Resources folder without an extension, so a
        // trailing ".json" is stripped; "Data/levels.json" loads "Data/levels". Every ".json" in
        // the path is removed, not only the last one.
        TextAsset textFile = Resources.Load(filePath.Replace(".json", string.Empty)) as TextAsset;
        // A missing asset, or one that is not a TextAsset, returns null instead of throwing.
        if(textFile == null)
        {
            return null;
        }

        string jsonString = textFile.ToString();
        return JsonMapper.ToObject(jsonString);
    }
    public JsonData GetJsonDataFromTextAsset(TextAsset textFile)
    {
        if(textFile == null)
        {
            return null;
        }
        string jsonString = textFile.ToString();
        return JsonMapper.ToObject(jsonString);
    }
}
