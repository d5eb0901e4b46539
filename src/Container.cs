using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A window of item slots holding up to max_size items, shown sorted in the first slots. Slots
/// past max_size are hidden.
/// </summary>
public abstract class Container : OwerlayWindow
{
    public ContainerSlot[] slots;
    public int max_size;

    protected List<IORef> container;
    protected ContainerSlot selected_slot;

    public event Action<Container> OnValueChanged;
    public event Action<IORef> OnAdd;
    public event Action<IORef> OnRemove;

    public void Init()
    {
        container = new List<IORef>();
        Sort();
    }

    /// <summary>
    /// False, and nothing added, when the container is full.
    /// </summary>
    public virtual bool Add(IORef io)
    {
        if (container.Count >= max_size)
            return false;
        container.Add(io);
        if (OnAdd != null)
            OnAdd(io);
        Sort();
        return true;
    }

    /// <summary>
    /// All or nothing: false, and nothing added, when not every item fits.
    /// </summary>
    public virtual bool Add(IORef[] ios)
    {
        if (container.Count + ios.Length > max_size)
            return false;
        foreach (IORef io in ios)
        {
            container.Add(io);
            if (OnAdd != null)
                OnAdd(io);
        }
        Sort();
        return true;
    }

    /// <summary>
    /// Removes the first item equal to io, if there is one.
    /// </summary>
    public virtual void Remove(IORef io)
    {
        if (!container.Remove(io))
            return;
        if (OnRemove != null)
            OnRemove(io);
        Sort();
    }

    public virtual void Remove(IORef[] ios)
    {
        foreach (IORef io in ios)
            Remove(io);
    }

    public void Clear()
    {
        container.Clear();
        Sort();
    }

    /// <summary>
    /// Shows the items in IORef order in the first slots and empties the rest; every change ends
    /// here, so OnValueChanged is raised here.
    /// </summary>
    public void Sort()
    {
        container.Sort();
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].Visible = i < max_size;
            SetButton(i, i < container.Count ? container[i] : new IORef());
        }
        if (OnValueChanged != null)
            OnValueChanged(this);
    }

    /// <summary>
    /// A copy of the items.
    /// </summary>
    public List<IORef> GetContainer()
    {
        return new List<IORef>(container);
    }

    public override void Open()
    {
        gameObject.SetActive(true);
        opened = true;
        base.Open();
    }

    public override void Close()
    {
        gameObject.SetActive(false);
        opened = false;
        base.Close();
    }

    protected abstract void SetButton(int index, IORef io);

    public abstract void OnSlotClick(ContainerSlot slot);
}
