/*
 * Shows a loot owner's items and mirrors every change to that owner. Add overrides refuse items
 * when the owner is only_get and otherwise add to both the view and the owner. Remove takes from
 * both, and in only_get mode shrinks both capacities and hides the freed slot. Fill and Drop touch
 * only the view. Init must run with the player's container before any get action.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class LootableContainer : Container, IMenuWithOptionalButtons
{
    private Container player_container;
    public ContainerActionButton action_button1;

    public LootV2 ovner;
    public Text ovner_name;
    public int ovner_id;

    public void Init(Container player_container)
    {
        Init();
        this.player_container = player_container;
    }

    public void HideButtons()
    {
        action_button1.Hide();

        if (selected_slot != null)
            selected_slot.Highlighted = false;
        selected_slot = null;

    }

    /// <summary>
    /// Needs a selected slot. The item goes to the player first and is removed here only when the
    /// player's Add reports success, so a full inventory leaves both sides as they were.
    /// </summary>
    public void ActionGet()
    {
        if (!player_container.Add(selected_slot.io))
        {
            MessageQueue.Add(new Message("Inventory full"));
            return;
        }
        Remove(selected_slot.io);
        Sort();
        HideButtons();
    }

    public void ActionGetAll()
    {
        // ToArray snapshots the items, because Remove changes the list being read.
        if (!player_container.Add(container.ToArray()))
        {
            MessageQueue.Add(new Message("Inventory full"));
            return;
        }
        Remove(container.ToArray());
        container.Clear();
        Sort();
        HideButtons();
    }

    public override bool Add(IORef io)
    {
        if (ovner.only_get)
            return false;
        bool result = base.Add(io);
        if (result)
            ovner.Add(io);
        return result;
    }

    public override bool Add(IORef[] ios)
    {
        if (ovner.only_get)
            return false;
        bool result = base.Add(ios);
        if (result)
            ovner.AddRange(ios);
        return result;
    }
    /// <summary>
    /// With only_get each removal lowers max_size by one and hides the slot at the new size: 6
    /// becomes 5 and slots[5] is hidden.
    /// </summary>
    public override void Remove(IORef io)
    {
        ovner.Remove(io);
        base.Remove(io);
        if (ovner.only_get)
        {
            this.max_size--;
            ovner.max_size--;
            slots[max_size].Visible = false;
        }
    }
    public override void Remove(IORef[] ios)
    {
        // Each item goes through the single-item Remove, so mirroring and shrinking happen per
        // item.
        foreach (IORef io in ios)
                Remove(io);
    }

    public void Drop()
    {
        base.Clear();
        this.container.Clear();
    }

    /// <summary>
    /// Calls base.Add, so the owner is not updated and only_get does not block filling.
    /// </summary>
    public void Fill(IORef[] ids)
    {
        base.Add(ids);
    }

    protected override void SetButton(int index, IORef io)
    {
        slots[index].Set(io);
    }

    /// <summary>
    /// Selecting a slot offers a single Collect button.
    /// </summary>
    public override void OnSlotClick(ContainerSlot slot)
    {
        if (selected_slot != null)
            selected_slot.Highlighted = false;
        selected_slot = slot;
        selected_slot.Highlighted = true;
        action_button1.Show("Collect");
    }

    public override void Open()
    {
        base.Open();
        HideButtons();
    }
}
