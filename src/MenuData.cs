using System;
using System.Collections.Generic;

/// <summary>
/// Saved menu progress: the highest opened island and, per island, the tag of the part (such as a
/// cave) the player was last in.
/// </summary>
[Serializable]
public class MenuData
{
    public int HigestOpenedLevel = 1;
    public Dictionary<int, string> level_tags = new Dictionary<int, string>();

    public void SetLevelTag(int level, string tag)
    {
        level_tags[level] = tag;
    }

    public string GetLevelTag(int level)
    {
        string tag;
        return level_tags.TryGetValue(level, out tag) ? tag : string.Empty;
    }
}
