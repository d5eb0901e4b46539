using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One recipe in CraftMenu: the result's icon and name and the component icons; its button crafts
/// only while the container holds every component.
/// </summary>
public class CraftCard : MonoBehaviour
{
    public Image icon;
    public Text label;
    public Image[] components;
    public Button button;

    public bool EnableToCraft { get; private set; }
    public event Action<CraftCard> OnClick;

    CraftRecipe recipe;

    void Awake()
    {
        button.onClick.AddListener(Click);
    }

    public CraftRecipe Recipe
    {
        get { return recipe; }
    }

    public void Set(CraftRecipe recipe)
    {
        this.recipe = recipe;
        InteractableObject result = IOCollection.GetInfo(recipe.result_item_id);
        icon.sprite = result.icon;
        label.text = Translator.Translate(result.io_name);
        for (int i = 0; i < components.Length; i++)
        {
            components[i].gameObject.SetActive(i < recipe.components_id.Length);
            if (i < recipe.components_id.Length)
                components[i].sprite = IOCollection.GetInfo(recipe.components_id[i]).icon;
        }
    }

    /// <summary>
    /// Each component takes its own item, so a recipe listing wood twice needs two. Items are
    /// matched as CraftMenu removes them.
    /// </summary>
    public void Validate(Container container)
    {
        List<IORef> items = container.GetContainer();
        EnableToCraft = true;
        foreach (int id in recipe.components_id)
        {
            if (!items.Remove(new IORef(id)))
            {
                EnableToCraft = false;
                break;
            }
        }
        button.interactable = EnableToCraft;
    }

    void Click()
    {
        if (EnableToCraft && OnClick != null)
            OnClick(this);
    }
}
