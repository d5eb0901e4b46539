/*
 * Player inventory view with two context buttons. Selecting a slot highlights it and offers Drop,
 * Equip or Consume according to the item's flags, storing the matching closures that DoAction1 and
 * DoAction2 run. Each action hides the buttons, removes the item and re-sorts. Drop builds the
 * item at the owner's position, Equip creates an instance and equips it, and Consume feeds it to
 * the player. Button show and hide events are forwarded outward, and enable or disable toggles
 * WindowController.Serch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerContainer : Container, IMenuWithOptionalButtons
{
    public Action<ContainerActionButton> OnButtonActivated;
    public Action<ContainerActionButton> OnButtonHide;

    Action action1;
    Action action2;

    public ContainerActionButton action_button1;
    public ContainerActionButton action_button2;

    public Transform owner;

    /// <summary>
    /// The forwarders check for subscribers at call time, so OnButtonActivated and OnButtonHide can
    /// be set after Init. Each call adds another set of handlers.
    /// </summary>
    public void Init()
    {
        action_button1.OnShow += (obj) =>
        {
            if (OnButtonActivated != null)
                OnButtonActivated(obj);
        };
        action_button2.OnShow += (obj) =>
        {
            if (OnButtonActivated != null)
                OnButtonActivated(obj);
        };
        action_button1.OnHide += (obj) =>
        {
            if (OnButtonHide != null)
                OnButtonHide(obj);
        };
        action_button2.OnHide += (obj) =>
        {
            if (OnButtonHide != null)
                OnButtonHide(obj);
        };
        base.Init();
    }

    protected override void SetButton(int index, IORef ior)
    {
        slots[index].Set(ior);
    }

    public bool Opened
    {
        get
        {
            return this.gameObject.activeSelf;
        }
    }

    public override void OnSlotClick(ContainerSlot slot)
    {
        if (selected_slot != null)
            selected_slot.Highlighted = false;
        selected_slot = slot;
        selected_slot.Highlighted = true;

        // Both buttons are hidden first so buttons from the previous selection do not stay
        // visible.
        action_button1.Hide();
        action_button2.Hide();

        InteractableObject io = IOCollection.GetInfo(slot.io);
        if (!io.is_building)
        {
            action_button1.Show("Drop");
            // The closure reads slot.io when pressed, not when selected.
            action1 = () => ActionDrop(slot.io);
        }
        if (io.is_equipable)
        {
            action_button2.Show("Eqip");
            action2 = () => ActionEqip(slot.io);
        }
        // Checked after equipable, so an item with both flags gets Consume on the second button.
        if (io.is_consumable)
        {
            action_button2.Show("Consume");
            action2 = () => ActionConsume(slot.io);
        }
    }

    private object object_lock = new object();

    public void DoAction1()
    {
        if (action1 != null)
            action1();
    }
    public void DoAction2()
    {
        if (action2 != null)
            action2();
    }

    void ActionDrop(IORef io_id)
    {
        HideButtons();
        Remove(io_id);
        IOCollection.Build(io_id, owner.position);
        Sort();
    }
    void ActionEqip(IORef io_id)
    {
        HideButtons();
        Remove(io_id);
        InteractableObject item = IOCollection.Create(io_id);
        MainController.Instance.player.EquipedItem = item;
        Sort();
    }

    void ActionConsume(IORef io_id)
    {
        HideButtons();
        Remove(io_id);
        InteractableObject item = IOCollection.GetInfo(io_id);
        MainController.Instance.player.Consume(item);
        Sounder.Instance.Play("PlayerEating");
        Sort();
    }

    /// <summary>
    /// Reopening starts with no selection or buttons.
    /// </summary>
    void OnEnable()
    {
        HideButtons();
        WindowController.Serch = true;
    }
    void OnDisable()
    {
        WindowController.Serch = false;
    }
    public void HideButtons()
    {
        if (selected_slot != null)
            selected_slot.Highlighted = false;
        selected_slot = null;
        action_button1.Hide();
        action_button2.Hide();
    }
}
