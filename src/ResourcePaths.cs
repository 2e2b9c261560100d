/// <summary>
/// Holds the relative paths of the default quest and drop-item JSON data files.
/// </summary>
public class ResourcePaths {

    public static string DEFAULT_QUEST_JSONDATA_PATH = "QuestItem/QuestItems_Default.json";
    public static string DEFAULT_DROP_ITEMS_JSONDATA_PATH = "DropItems/DropItems_Default.json";
}
