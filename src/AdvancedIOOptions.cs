/*
 * Runs named actions on an interactable object, as chosen in the Inspector. Each AdvancedOption
 * turns its MethodName into a parameterless Action. When invoked, that Action looks the name up
 * through AdvancedIOOptions.GetMethod and runs it on target, which Start fills with the
 * InteractableObject on the same GameObject. Init must run before any lookup, because the name
 * table stays null until then. Later calls to Init return early, and the static load_cave flag
 * keeps GoToCave from starting a second scene load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class AdvancedOption
{
    public string MethodName;
    public Sprite Icon;
    public InteractableObject target;
    public bool OnlyOneAction;

    private System.Action method;

    /// <summary>
    /// Built on first read, and the lookup by MethodName happens each time the action runs, not
    /// when it is built; assigning through the setter replaces it.
    /// </summary>
    public System.Action Method
    {
        get
        {
            if (method == null)
            {
                method = () =>
                {
                    AdvancedIOOptions.GetMethod(MethodName).Invoke(target);
                };
            }

            return method;
        }
        set { method = value; }
    }
}

public class AdvancedIOOptions : MonoBehaviour
{
    public List<AdvancedOption> options;

    private static Dictionary<string, System.Action<InteractableObject>> _methods = null;
    private static bool _loaded = false;
    public static bool load_cave;

    void Start()
    {
        for (int i = 0; i < options.Count; i++) {
            options[i].target = GetComponent<InteractableObject>();
        }
    }

    public static void Init()
    {
        if (_loaded)
            return;

        _methods = new Dictionary<string, System.Action<InteractableObject>>();

        _methods.Add("RotateObject", RotateObject);
        _methods.Add("OpenDoor", OpenDoor);
        _methods.Add("Sleep", Sleep);
        _methods.Add("GoToCave", GoToCave);
        _methods.Add("Fortune", Fortune);

        _loaded = true;

    }

    static void RotateObject(InteractableObject obj)
    {
        obj.transform.Rotate(0, 90f, 0);
    }

    static void OpenDoor(InteractableObject obj)
    {
        Animator an = obj.GetComponent<Animator>();
        // Toggles Closed and then reads it back, so the NavMesh obstacle blocks agents only while
        // the door is closed.
        an.SetBool("Closed", !an.GetBool("Closed"));
        obj.GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled = an.GetBool("Closed");
    }

    static void Fortune(InteractableObject obj)
    {
        SpecialUIController.Instance.Show("fortune");
    }

    static void GoToCave(InteractableObject obj)
    {
        // Once set, the flag stays true here, so every later cave entry is ignored until other
        // code clears it.
        if (load_cave) return;
        load_cave = true;
        Cave_effect cave = obj.GetComponent<Cave_effect>();
        StaticData.TranferBackpack(cave.level_tag);
		StaticData.Save();
        StaticData.LevelTag = cave.level_tag;
        // The scene name joins "Level", the current LevelID and the cave's level_tag, e.g. LevelID
        // 2 with tag "B" gives "Level2B".
        SceneManager.LoadSceneAsync("Level" + StaticData.LevelID.ToString() + cave.level_tag);
        StaticData.Entrance = cave.entrance;
    }

    static void Sleep(InteractableObject obj)
    {
        MainController.Instance.Sleep();
    }

    public static System.Action<InteractableObject> GetMethod(string name)
    {
        if (_methods.ContainsKey(name))
        {
            return _methods[name];
        }
        else
        {
            print("_methods don't contains >> " + name);
            return null;
        }
    }
}
