/*
 * Turns mouse presses on a 2D collider into events. While locked, presses go to separate events
 * instead. When unlocked with Animate on, the sprite greys on press and turns white again on
 * release, and Lock and Unlock set the colour themselves.
 */
using System;
using UnityEngine;


[RequireComponent(typeof(BoxCollider2D))]
public class WorldButton : MonoBehaviour
{
    [HideInInspector]
    public string hint;
    [HideInInspector]
    public int index;

    private SpriteRenderer sr;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    public event System.Action<WorldButton> OnDown,OnUp, OnUpWhenLocked, OnDownWhenLocked;

    /// <summary>
    /// Runs only when the release is over the same collider that was pressed, so OnUp means a
    /// completed click; OnMouseUp restores the colour after releases elsewhere.
    /// </summary>
    void OnMouseUpAsButton()
    {
        if (Animate && !locked)
            sr.color = Color.white;

        if (locked)
        {
            if (OnUpWhenLocked != null)
                OnUpWhenLocked(this);
        }

        else
        { 
            if (OnUp != null)
                OnUp(this);
        }

    }

    void OnMouseDown()
    {
        if (Animate && !locked)
            sr.color = Color.gray;

        if (locked)
        {
            if (OnDownWhenLocked != null)
                OnDownWhenLocked(this);
        }
        else 
        {
            if (OnDown != null)
                OnDown(this);
        }
    }

    void OnMouseUp()
    {
        if (Animate && !locked)
            sr.color = Color.white;
    }

    private bool locked;

    public bool Locked { get { return locked; } }

    public void Lock()
    {
        sr.color = Color.gray;
        locked = true;
    }

    public void Unlock()
    {
        sr.color = Color.white;
        locked = false;
    }

    public bool Animate = true;
}
