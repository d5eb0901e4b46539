/*
 * Holds two inventory lists: Loot stores raw ids and LootV2 stores IORefs. Both raise
 * OnValueChanged after each add, batch add or removal. LootV2 can be built from a Loot, turning
 * each id into an IORef.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;


[Serializable]
public class Loot {
    public List<int> list;
    public int max_size;
    public bool only_get;

    /// <summary>
    /// The field: target puts NonSerialized on the event's backing delegate, so subscribers are not
    /// serialized with the data.
    /// </summary>
    [field: NonSerialized]
    public event Action OnValueChanged;

    public Loot() {
        list = new List<int>();
    }

    public void Add(InteractableObject io) {
        Add(io.ID);
    }

    public void Add(int io) {
        list.Add(io);

        if (OnValueChanged != null)
            OnValueChanged();
    }

    public void AddRange(int[] io) {
        // A batch add raises a single notification.
        list.AddRange(io);
        if (OnValueChanged != null)
            OnValueChanged();
    }

    public void Remove(int io) {
        // This removes the first matching id. The event fires even when nothing was removed.
        list.Remove(io);

        if (OnValueChanged != null)
            OnValueChanged();
    }
}


[Serializable]
public class LootV2 {
    public List<IORef> list;
    public int max_size;
    public bool only_get;

    [field: NonSerialized]
    public event Action OnValueChanged;

    public LootV2() {
        list = new List<IORef>();
    }

    public LootV2(Loot elder_data) {
        // Each old id becomes an IORef with value infinity.
        list = new List<IORef>(from x in elder_data.list select new IORef(x));
        max_size = elder_data.max_size;
        only_get = elder_data.only_get;
    }

    public void Add(InteractableObject io) {
        Add(new IORef(io));
    }

    public void Add(IORef io) {
        list.Add(io);
        if (OnValueChanged != null)
            OnValueChanged();
    }

    public void AddRange(IORef[] io) {
        list.AddRange(io);
        if (OnValueChanged != null)
            OnValueChanged();
    }

    public void Remove(IORef io) {
        // List.Remove uses IORef.Equals, so the first entry with the same id and value is
        // removed.
        list.Remove(io);

        if (OnValueChanged != null)
            OnValueChanged();
    }
}
