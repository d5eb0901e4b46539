using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemsInfo : ScriptableObject
{
    public List<InteractableObject> objects;
    public List<InteractableObject> recipes;

    public ItemsInfo(){}

    /// <summary>
    /// Scans objects in list order and returns the first entry whose ID matches, or null when none
    /// does.
    /// </summary>
    public InteractableObject GetByID(int id)
    {
        foreach (var io in objects)
        {
            if (io.ID == id)
            {
                return io;
            }
        }
        return null;
    }

    /// <summary>
    /// Names shorter than two characters always yield null; recipes are never searched.
    /// </summary>
    public InteractableObject GetInfo(string name)
    {
        foreach (var io in objects){
            if (io.io_name == name && name.Length > 1)
            {
                return io;
            }
        }
        // Substring pass runs only after the exact pass fails, so an exact name wins over an
        // earlier entry merely containing it.
        foreach (var io in objects)
        {
            if (io.io_name.Contains(name) && name.Length > 1)
            {
                return io;
            }
        }
        return null;
    }
}
