/*
 * Handles dragging items out of inventory windows. OnStartDrag builds a UI icon and a translucent
 * world copy. OnDrag shows the icon while the pointer is over a window and otherwise moves the
 * copy across the ground with a green or red placement box. OnStopDrag moves the item between
 * containers or stores a deferred placement that the static Drop runs later. Opening or closing a
 * window resizes the parent panel to the sum of open widths and ends any drag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.AI;

public class WindowController : MonoBehaviour
{
    /// <summary>
    /// Holds at most one pending placement; a later successful world drop replaces it.
    /// </summary>
    private static Action drop_action;

    /// <summary>
    /// Set elsewhere to the window under the pointer, or null over the world; dragging picks UI or
    /// world mode from it.
    /// </summary>
    public static OwerlayWindow mouse_over_it;
    public OwerlayWindow[] windows;
    public RectTransform parent;
    public Camera main_camera;
    public Transform dragging_copy;
    public LayerMask ignore_mask;
    public LayerMask collision_mask;
    public LayerMask water_check_mask;
    public SpriteRenderer collision_view;
    public Shader transp;
    private bool collision;

    private bool clicked;
    private bool dragging;
    private float drag_time;
    private ContainerSlot button_to_drag;

    private Canvas myCanvas;
    private Transform dragging_copy_world;
    private InteractableObject dragging_io;
    private IORef dragging_io_ref;

    private float start_drag_time = .15f;
    private bool frame_on_canvas = true;
    public static WindowController Instance;

    private Color good_color = new Color(0, 1, 0, .5f);
    private Color bad_color = new Color(1, 0, 0, .5f);

    void Start()
    {
        Instance = this;
        myCanvas = GetComponentInParent<Canvas>();
        foreach (var w in windows)
        {
            // One handler serves both events.
            w.OnOpen += OnWindowCloseOrOpen;
            w.OnClose += OnWindowCloseOrOpen;
        }
    }

    void OnWindowCloseOrOpen(OwerlayWindow window)
    {
        float width = 0;
        foreach (var w in windows)
        {
            if(w.gameObject.activeSelf)
            {
                width += w.width;
            }
        }
        this.parent.sizeDelta = new Vector2(width, this.parent.sizeDelta.y);
        // Opening or closing a window mid-drag ends the drag as if the item were released.
        if(dragging)
        {
            OnStopDrag();
        }
        ClearFlags();
    }

    void Update()
    {
        if (dragging)
        {
            OnDrag();
        }
    }

    public void OnStartDrag(ContainerSlot button)
    {
        dragging = true;
        button_to_drag = button;
        var id = button.io.id;

        // Scrolling is switched off so the drag gesture does not also scroll the list; ClearFlags
        // switches it back on.
        var scroll = button_to_drag.GetComponentInParent<ScrollRect>();
        if(scroll != null)
            scroll.enabled = false;

        // An empty slot, id 0, ends the drag at once with nothing created.
        if (id == 0)
        {
            ClearFlags();
            return;
        }

        dragging_io_ref = button.io;
        dragging_io = IOCollection.GetInfo(button.io);
        dragging_copy.GetComponent<Image>().sprite = dragging_io.icon;
        // A preview instance that OnStopDrag always destroys; its NavMeshObstacle is removed so
        // the preview does not act as a navigation obstacle.
        dragging_copy_world = IOCollection.Create(id).transform;
        dragging_copy_world.gameObject.layer = 6;
        frame_on_canvas = mouse_over_it != null;
        dragging_copy_world.gameObject.SetActive(!frame_on_canvas);
        collision_view.gameObject.SetActive(!frame_on_canvas);

        var obstacle = dragging_copy_world.GetComponentInChildren<NavMeshObstacle>();
        if (obstacle != null)
        {
            Destroy(obstacle);
        }

        dragging_copy.gameObject.SetActive(frame_on_canvas);
        var renderers = dragging_copy_world.GetComponentsInChildren<Renderer>();
        foreach (var r in renderers)
        {
            // Each renderer gets its own material copy, so the translucent shader does not change
            // the material shared by real objects.
            r.sharedMaterial = new Material(r.sharedMaterial);
            r.sharedMaterial.name = "temp";
            r.sharedMaterial.shader = transp;
            r.sharedMaterial.color = new Color(1, 1, 1, .5f);
        }
    }

    void OnDrag()
    {
        if (mouse_over_it != null)
        {
            if (!frame_on_canvas)
            {
                SwapDimension();
            }
            Vector2 pos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
            dragging_copy.transform.position = myCanvas.transform.TransformPoint(pos);
        }
        else
        {
            if (frame_on_canvas)
            {
                SwapDimension();
            }
            var ray = main_camera.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 100, ignore_mask))
            {
                // Placement snaps x and z to whole units: a hit at (3.4, 0, 7.6) is checked at (3,
                // 0, 8), while the preview follows the unsnapped point.
                Vector3 vec = hit.point;
                vec.x = Mathf.Round(vec.x);
                vec.z = Mathf.Round(vec.z);
                dragging_copy_world.position = hit.point;
                var collider = dragging_copy_world.GetComponent<Collider>();
                // The box is 90% of the collider bounds, or 0.9 without a collider, with height
                // set to depth; CheckBox and the view scale both take half extents.
                Vector3 size = collider == null ? Vector3.one * .9f : collider.bounds.size * .9f;
                size.y = size.z;
                RaycastHit hit2;

                Physics.Raycast(ray, out hit2, Mathf.Infinity, water_check_mask);
                // Water under the pointer counts as a collision even when the box is free.
                var water = hit2.collider != null && hit2.collider.CompareTag("Water");

                this.collision = Physics.CheckBox(vec, size / 2, Quaternion.identity, this.collision_mask) || water;
                collision_view.transform.position = vec + Vector3.up * .5f;
                collision_view.transform.localScale = size / 2;
                collision_view.color = collision ? bad_color : good_color;
            }
        }
    }

    /// <summary>
    /// Flips both previews together; it is only called when the mode disagrees with mouse_over_it,
    /// so exactly one of the two stays visible.
    /// </summary>
    private void SwapDimension()
    {
        frame_on_canvas = !frame_on_canvas;
        dragging_copy.gameObject.SetActive(!dragging_copy.gameObject.activeSelf);
        dragging_copy_world.gameObject.SetActive(!dragging_copy_world.gameObject.activeSelf);

        collision_view.gameObject.SetActive(dragging_copy_world.gameObject.activeSelf);
    }

    /// <summary>
    /// Over another container, the item leaves its source only if the target accepts it. In the
    /// world, a free spot stores the placement and sends the player there through
    /// MainController.Drop, while an occupied spot places nothing. The preview is destroyed either
    /// way.
    /// </summary>
    public void OnStopDrag()
    {
        dragging_copy.gameObject.SetActive(false);
        var selected_container = button_to_drag.GetComponentInParent<Container>();
        if (frame_on_canvas)
        {
            if (mouse_over_it != null && mouse_over_it is Container)
            {
                var go_to = (Container)mouse_over_it;
                // Dropping onto the source window leaves everything unchanged.
                if (go_to != selected_container)
                {
                    if (go_to.Add(dragging_io_ref))
                    {
                        selected_container.Remove(dragging_io_ref);
                    }
                }
            }
            Destroy(dragging_copy_world.gameObject);
        }
        else
        {
            if (!collision)
            {
                InteractableObject DroppingItem = dragging_copy_world.GetComponent<InteractableObject>();
                Vector3 create_position = dragging_copy_world.position;
                create_position.x = Mathf.Round(create_position.x);
                create_position.z = Mathf.Round(create_position.z);
                // Placing is deferred: the action is stored and only runs when Drop is called,
                // after the player reaches the spot. A later drag replaces any pending action; the
                // item is kept here, so a later drag that places nothing does not change it.
                IORef dropping_io_ref = dragging_io_ref;
                drop_action = () =>
                {
                    // An item moved to another window meanwhile is not there to build any more.
                    if (!selected_container.GetContainer().Contains(dropping_io_ref))
                        return;
                    IOCollection.Build(dropping_io_ref, create_position);
                    if (DroppingItem.is_building) Sounder.Instance.Play("Build");
                    else MainController.Instance.player.sounds.PlayAction("PickUp");
                    selected_container.Remove(dropping_io_ref);
                    DroppingItem = null;
                };
                // create_position uses the same whole-unit snap as the placement box.
                MainController.Instance.Drop(create_position);
            }
            Destroy(dragging_copy_world.gameObject);
            collision_view.gameObject.SetActive(false);
        }
        ClearFlags();
        // The source menu hides its optional buttons after every release.
        if (selected_container is IMenuWithOptionalButtons)
        {
            ((IMenuWithOptionalButtons)selected_container).HideButtons();
        }
    }

    /// <summary>
    /// drop_action is not cleared here, so a second call repeats the build while the item is still
    /// in the source container.
    /// </summary>
    public static void Drop()
    {
        if (drop_action != null)
        {
            drop_action();
        }
    }

    void CheckMouseUp()
    {
        // Only a left-button release ends the drag; it posts a Mouse UP message first.
        if (!Input.GetMouseButtonUp(0))
            return;

        MessageQueue.Add(new Message("Mouse UP"));


        if (dragging)
        {
            OnStopDrag();
        }

        ClearFlags();
    }

    /// <summary>
    /// Must run while button_to_drag is still set so its scroll view is switched back on;
    /// afterwards no drag is active.
    /// </summary>
    void ClearFlags()
    {
        if (button_to_drag != null)
        {
            var scroll = button_to_drag.GetComponentInParent<ScrollRect>();
            if (scroll != null)
                scroll.enabled = true;
        }
        clicked = false;
        dragging = false;
        button_to_drag = null;
        drag_time = 0;
    }
    public static bool Serch = false;
}
