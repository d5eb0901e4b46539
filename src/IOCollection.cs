/*
 * Holds the catalogue of item prefabs and craft recipes, and places built items into the world.
 * Init loads prefabs from Resources and copies the catalogue, the recipes and the world parent
 * into static fields for the static methods. Init must therefore run before Create, GetInfo,
 * GetRecipe or Build. Build creates the item and tracks it in AllInteractableObjectsOnScene until
 * it is destroyed or bagged. It then reports achievements for a signed-in user and raises OnBuild
 * through the instance.
 */
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class IOCollection : MonoBehaviour {

    public static IOCollection Instance;

    public System.Action<InteractableObject> OnBuild;

    public string path;
    public Transform world;

    public CraftRecipe[] recipes;
    public InteractableObject[] Collection;

    private static CraftRecipe[] _recipes;
    private static InteractableObject[] _collection;
    private static Transform _world;

    public static List<InteractableObject> AllInteractableObjectsOnScene;

    public void Init()
    {
        Instance = this;

        List<InteractableObject> io_list = new List<InteractableObject>();
        AllInteractableObjectsOnScene = new List<InteractableObject>();
        int i = 0;
        while (true)
        {
            // Names run ITEM1, ITEM2 and so on; the first missing number ends loading, so items
            // after a gap are never loaded.
            GameObject go = Resources.Load<GameObject>(path + "/ITEM" + (++i));
            if (go == null)
                break;
            io_list.Add(go.GetComponent<InteractableObject>());
        }

        Collection = io_list.ToArray();
        _collection = Collection;
        _recipes = recipes;
        _world = world;
    }

    public static InteractableObject Create(int id)
    {
        // Ids are 1-based: id 5 maps to _collection[4].
        GameObject o = Instantiate(_collection[id - 1].gameObject);
        o.name = _collection[id - 1].io_name;
        return o.GetComponent<InteractableObject>();
    }

    public static InteractableObject Create(IORef ior)
    {
        GameObject o = Instantiate(_collection[ior.id - 1].gameObject);
        o.name = _collection[ior.id - 1].io_name;
        InteractableObject IO = o.GetComponent<InteractableObject>();
        if (IO.is_equipable && IO.equipable_info.has_durability)
        {
            IO.equipable_info.durability = ior.value;
        }
        return IO;
    }

    public static InteractableObject GetInfo(int id)
    {
        return _collection[id - 1];
    }

    public static InteractableObject GetInfo(string name)
    {
        foreach (InteractableObject i in _collection)
        {
            // An exact match beats a substring match. The item name is lower-cased but name is
            // compared as given, so only lower-case input matches, and one-character names never
            // do.
            if (i.io_name.ToLower() == name && name.Length > 1)
                return i;
        }

        foreach (InteractableObject i in _collection)
        {
            if (i.io_name.ToLower().Contains(name) && name.Length > 1)
                return i;
        }

        return null;
    }

    public static CraftRecipe GetRecipe(int id)
    {
        return _recipes[id - 1];
    }

    public static CraftRecipe[] GetRecipe(int[] id)
    {
        List<CraftRecipe> list = new List<CraftRecipe>();

        for (int i = 0; i < id.Length; i++)
            list.Add(GetRecipe(id[i]));


        return list.ToArray();
    }

    public static InteractableObject Build(int io_id, Vector3 position)
    {
        return Build(new IORef(io_id), position);        
    }

    public static InteractableObject Build(IORef ior, Vector3 position)
    {
        // Only the id is passed on, so durability is set below for any equipable item; the object
        // is then renamed to ITEM plus its ID.
        InteractableObject io = Create(ior.id);
        io.transform.SetParent(_world);
        io.transform.position = position;
        io.name = "ITEM" + io.ID;

        if (io.is_equipable)
        {
            io.equipable_info.durability = ior.value;
        }

        AllInteractableObjectsOnScene.Add(io);

        // Removing the object on destroy keeps the scene list in step with live objects.
        io.OnDestroyed += (InteractableObject obj) =>
        {
            AllInteractableObjectsOnScene.Remove(obj);
        };



        // Achievements are reported only for a signed-in user, and the callbacks ignore the
        // result.
        if (Social.localUser.authenticated == true)
        {
            if (io.io_name.ToLower().Contains("block"))
            {
                Social.ReportProgress("ACHIEVEMENT_ID_BLOCK_BUILDING", 100f, success => { });
            }

            if (ior.id == 28)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_FURNACE", 100f, success => { });
            }

            if(ior.id == 54 || ior.id == 55 || ior.id == 56)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_TPSTONE", 100f, success => { });
            }
        }
        
        // Build is static while OnBuild is an instance field, so the event goes through Instance.
        Instance._onBuild(io);

        return io;
    }

    void _onBuild(InteractableObject io)
    {
        if (OnBuild != null)
            OnBuild(io);
    }

    public static void PutInBag(InteractableObject io, Container cont)
    {
        AllInteractableObjectsOnScene.Remove(io);
    }

    public CraftRecipe FindIORecipe(InteractableObject io)
    {
        foreach (CraftRecipe cr in recipes)
        {
            if (cr.result_item_id == io.ID)
            {
                return cr;
            }
        }

        return null;
    }
}
