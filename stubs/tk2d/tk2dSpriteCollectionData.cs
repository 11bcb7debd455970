// Stand-in for 2D Toolkit's sprite collection (tk2dSpriteCollectionData): hands out sprite ids by name.
using System.Collections.Generic;

public class tk2dSpriteCollectionData
{
    /// <summary>The collection that sprites use unless they are given another one.</summary>
    public static readonly tk2dSpriteCollectionData Default = new tk2dSpriteCollectionData();

    readonly Dictionary<string, int> ids = new Dictionary<string, int>();

    /// <summary>A name seen for the first time gets the next id; the same name always gets the same id.</summary>
    public int GetSpriteIdByName(string name)
    {
        string key = name ?? string.Empty;
        int id;
        if (!ids.TryGetValue(key, out id))
        {
            id = ids.Count;
            ids.Add(key, id);
        }
        return id;
    }
}
