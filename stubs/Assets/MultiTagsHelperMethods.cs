// Stand-in for the MultiTags package (several tags per object): the tags live in a component on
// the object, so copies made by Instantiate keep them.
using System.Collections.Generic;
using UnityEngine;

public class MultiTags : MonoBehaviour
{
    public List<string> tags = new List<string>();
}

public static class MultiTagsHelperMethods
{
    public static bool HasTag(GameObject go, string tag)
    {
        MultiTags t = go.GetComponent<MultiTags>();
        return t != null && t.tags.Contains(tag);
    }

    public static void AddTag(GameObject go, string tag)
    {
        MultiTags t = go.GetComponent<MultiTags>() ?? go.AddComponent<MultiTags>();
        if (!t.tags.Contains(tag)) t.tags.Add(tag);
    }

    public static void RemoveTag(GameObject go, string tag)
    {
        go.GetComponent<MultiTags>()?.tags.Remove(tag);
    }
}
