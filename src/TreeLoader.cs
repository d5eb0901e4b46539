/*
 * Init gives each child tree its index as an ID, destroys the trees saved as destroyed, and
 * watches the rest so that their later destruction is recorded. DestroyedTreesIDs lists the
 * recorded IDs. Both dictionaries are static and are replaced on each Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreeLoader : MonoBehaviour
{
    public static Dictionary<int, GameObject> all_trees;
    public static Dictionary<int, GameObject> destroyed_trees;

    public void Init()
    {
        all_trees = new Dictionary<int, GameObject>();
        
        for (int i = 0; i < transform.childCount; i ++)
        {
            var child = transform.GetChild(i).gameObject;
            // IDs are child indices, so the child order must match the saved data.
            all_trees.Add(i, child);
            
        }

        destroyed_trees = new Dictionary<int, GameObject>();
        List<GameObject> to_destroy = new List<GameObject>();

        foreach (var id in StaticData.level_data.destroyed_trees)
        {
            var tree = transform.GetChild(id).gameObject;
            destroyed_trees.Add(id, tree);
            to_destroy.Add(tree);
        }

        // Destroy takes effect at the end of the frame, so the indices used above still point at
        // the original children.
        for (int i = 0; i< to_destroy.Count; i ++)
        {
            Destroy(to_destroy[i]);
        }

        foreach (var item in all_trees)
        {
            if (destroyed_trees.ContainsKey(item.Key))
                continue;

            int key = item.Key;
            // The check stops a second destroyed event from throwing on a duplicate key.
            item.Value.GetComponent<InteractableObject>().OnDestroyed += (obj) => { if (!destroyed_trees.ContainsKey(key)) destroyed_trees.Add(key, item.Value); };
        }
    }

    public static List<int> DestroyedTreesIDs
    {
        get
        {
            List<int> to_return = new List<int>();

            foreach (var item in destroyed_trees)
            {
                to_return.Add(item.Key);
            }

            return to_return;
        }
    }
    
}
