/*
 * The map button is shown only while the backpack holds the map item, and backpack adds and
 * removes keep it up to date. ShowMap opens the map UI, clears the previous icons, and places an
 * icon for each listed scene object plus one for the player. A single ratio turns world x and z
 * into map positions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapScript : MonoBehaviour
{
    public SimpleHideShowAnimation map_button;
    public RectTransform map_image_transform;
    public Sprite player_icon;
    public GameObject map_icon_pfb;
    public List<int> objects_id_to_show;
    public InteractableObject map_io;
    public Image map_image;
    bool button_shown = false;
    Vector2 terain_bounds;
    Vector2 map_bounds;
    float ratio;

    List<Image> shown_objects;


    private void Start()
    {
        // The sprite key joins the level ID and the level tag, so each pair needs its own map
        // sprite.
        map_image.sprite = DefaultValues.Sprites["Map" + StaticData.LevelID + StaticData.LevelTag];
        map_bounds = map_image_transform.sizeDelta;
        // A Terrain must be present, and the first one found sets the size.
        terain_bounds = FindObjectOfType<Terrain>().terrainData.size;
        // Only the width ratio is used, for both axes: a 512-wide map over a 1000-wide terrain
        // gives 0.512, so world (200, y, 400) lands at (102.4, 204.8).
        ratio = map_bounds.x / terain_bounds.x;

        shown_objects = new List<Image>();
        // The initial state comes from the current contents, because the handlers below see only
        // later changes.
        button_shown = MainController.Instance.player.backpack.GetContainer().Contains(new IORef(map_io));
        map_button.gameObject.SetActive(button_shown);

        MainController.Instance.player.backpack.OnAdd += (IORef ior) =>
        {
            // The flag guards against showing twice when several maps are added; the button hides
            // only when no map is left.
            if (ior.id == map_io.ID && !button_shown)
            {
                ShowOrHideMap(true);
            }
        };

        MainController.Instance.player.backpack.OnRemove += (IORef ior) =>
        {
            if (ior.id == map_io.ID && button_shown && !MainController.Instance.player.backpack.GetContainer().Contains(new IORef(map_io)))
            {
                ShowOrHideMap(false);
            }
        };        
    }

    void ShowOrHideMap(bool value)
    {
        button_shown = value;
        if (value)
            map_button.Show();
        else
            map_button.Hide();
    }

    public void ShowMap()
    {
        SpecialUIController.Instance.Show("map");

        // The old icons are removed first so that repeated openings don't stack duplicates.
        for (int i = 0; i < shown_objects.Count; i ++)
        {
            Destroy(shown_objects[i].gameObject);
        }

        shown_objects.Clear();

        foreach (var io in IOCollection.AllInteractableObjectsOnScene)
        {
            if (objects_id_to_show.Contains(io.ID))
                AddObjetToMap(io.icon, io.transform.position);
        }

        AddObjetToMap(player_icon, MainController.Instance.player.transform.position);
    }

    void AddObjetToMap(Sprite icon, Vector3 position)
    {
        var map_icon = Instantiate<GameObject>(map_icon_pfb);
        map_icon.transform.SetParent(map_image_transform);
        map_icon.transform.localScale = Vector3.one;
        map_icon.transform.localEulerAngles = Vector3.zero;
        map_icon.transform.localPosition = Vector3.zero;
        Image image = map_icon.GetComponent<Image>();
        image.sprite = icon;
        (image.transform as RectTransform).anchoredPosition = new Vector3(position.x, position.z) * ratio;

        shown_objects.Add(image);
    }
}
