/*
 * Runs a crafting list whose cards are taken from a fixed pool. Init must run before Show or any
 * click, because it creates the active card list, re-validates on every backpack change and wires
 * each card's click. Show binds one recipe per pooled card, hides the rest, sizes the list and
 * validates. A click that passes the cooldown takes the components from the backpack, adds the
 * result or two coins, re-sorts the cards, flies the card icon to a target, posts a message,
 * restarts the cooldown, raises OnCraft and bumps an achievement. Update advances the cooldown
 * timer that CraftLocked reads.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CraftMenu : OwerlayWindow
{
    public event System.Action<CraftRecipe> OnCraft;
    public float cell_height;
    public float fly_speed = 1f;
    public float craft_cd = 0.5f;
    public List<CraftCard> craft_cards;
    public int[] default_craft_recipes;
    public RectTransform parent;
    public RectTransform fly_icon;
    public RectTransform fly_target;
    public InteractableObject coin;
    private Container player_backpack;
    private List<CraftCard> active_cards;
    private float current_craft_cd;
    private object object_lock = new object();

    public void Init(Container player_backpack)
    {
        this.player_backpack = player_backpack;
        // Show and Validate use this list, so calling either before Init fails on a null list.
        active_cards = new List<CraftCard>();

        player_backpack.OnValueChanged += (sender) => Validate();

        for (int i = 0; i < craft_cards.Count; i++)
        {
            craft_cards[i].OnClick += OnCardClick;
        }
    }
    /// <summary>
    /// craft_recipes must hold no more entries than craft_cards, because each recipe is bound to
    /// the card at the same index.
    /// </summary>
    public void Show(CraftRecipe[] craft_recipes)
    {
        active_cards.Clear();
        for (int i = 0; i < craft_recipes.Length; i++)
        {
            craft_cards[i].Set(craft_recipes[i]);
            craft_cards[i].gameObject.SetActive(true);
            active_cards.Add(craft_cards[i]);
        }

        // Each card adds one cell height plus one spacing: with cell_height 100, spacing 10 and 3
        // recipes the height is 3*100 + 3*10 = 330.
        parent.sizeDelta = new Vector2(parent.sizeDelta.x, 
            cell_height * craft_recipes.Length + craft_recipes.Length * parent.GetComponent<VerticalLayoutGroup>().spacing);
        for (int i = craft_recipes.Length; i < craft_cards.Count; i++)
        {
            craft_cards[i].gameObject.SetActive(false);
        }

        Validate();

        this.gameObject.SetActive(true);
        Open();
    }
    /// <summary>
    /// Every craftable card is moved to the front in turn, so craftable cards end up on top in
    /// reverse list order: with A, B, C where A and C can craft, the order becomes C, A, B.
    /// </summary>
    private void Validate()
    {
        for (int i = 0; i < active_cards.Count; i++)
        {
            active_cards[i].Validate(player_backpack);
            if (active_cards[i].EnableToCraft)
                active_cards[i].transform.SetSiblingIndex(0);
        }
    }
    /// <summary>
    /// The timer counts up and stops at craft_cd. Because it starts at zero, clicks are ignored for
    /// the first craft_cd seconds this component updates.
    /// </summary>
    private void Update()
    {
        if(current_craft_cd< craft_cd)
            current_craft_cd += Time.deltaTime;
    }
    private bool CraftLocked
    {
        get
        {
            return current_craft_cd < craft_cd;
        }
    }
    private void StartCooldown()
    {
        current_craft_cd = 0;
    }
    /// <summary>
    /// Reads the GameObject's own active flag rather than the base class's opened field.
    /// </summary>
    public bool Opened
    {
        get
        {
            return this.gameObject.activeSelf;
        }
    }
    /// <summary>
    /// Also hides the flying icon, since Close stops its coroutine along with the object.
    /// </summary>
    public override void Close()
    {
        this.gameObject.SetActive(false);
        fly_icon.gameObject.SetActive(false);
        base.Close();
    }
    public CraftCard GetCardWithRecipeID(int recipe_id)
    {
        for(int i=0;i< active_cards.Count; i++)
        {
            if (active_cards[i].Recipe.ID == recipe_id)
                return active_cards[i];
        }
        return null;
    }
    /// <summary>
    /// Each entry in components_id removes one item, so repeated ids consume that many units.
    /// </summary>
    private void OnCardClick(CraftCard card)
    {
        if (CraftLocked)
            return;

        player_backpack.Remove(card.Recipe.components_id.Select(x=> new IORef(x)).ToArray());
        // Crafting the coin item adds two coins to the stored total and the label, instead of
        // putting an item in the backpack.
        if (card.Recipe.result_item_id == coin.ID)
        {
            StaticData.Coins += 2;
            MainController.Instance.coins.text = StaticData.Coins.ToString();
        }
        else
        {
            player_backpack.Add(new IORef(IOCollection.GetInfo(card.Recipe.result_item_id)));
        }

        Validate();

        fly_icon.GetComponent<Image>().sprite = card.icon.sprite;
        fly_icon.position = card.transform.position;
        fly_icon.gameObject.SetActive(true);
        MessageQueue.Add(new Message("Crafted", card.icon.sprite, card.Recipe.reward));
        // Stops any earlier flight so only one crt_Fly moves the shared icon. The coroutine is
        // started by name, so that string must match the method.
        StopAllCoroutines();
        StartCoroutine("crt_Fly");
        Sounder.Instance.Play("Craft");
        StartCooldown();
        if (OnCraft != null)
            OnCraft(card.Recipe);
        // Only signed-in users get the increment. The success result is ignored.
        if (UnityEngine.Social.localUser.authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1, (bool success) => { });
        }
    }
    public void ShowDefaultCraftMenu()
    {
        Show(IOCollection.GetRecipe(default_craft_recipes));
    }
    /// <summary>
    /// Toggles on the GameObject's active state.
    /// </summary>
    public void ShowDefaultCraftMenuOrClose()
    {
        if (this.gameObject.activeSelf)
            Close();
        else
            Show(IOCollection.GetRecipe(default_craft_recipes));
    }
    /// <summary>
    /// Each frame moves fly_speed*deltaTime of the remaining distance, which eases out. With
    /// fly_speed 1 and a 0.02 s frame it covers 2% per frame and stops once within 0.02 units, then
    /// hides the icon.
    /// </summary>
    public IEnumerator crt_Fly()
    {
        while (Vector2.Distance(fly_icon.position, fly_target.position) > fly_speed * Time.deltaTime)
        {
            fly_icon.position = Vector3.Lerp(fly_icon.position, fly_target.position, fly_speed * Time.deltaTime);
            yield return null;
        }
        fly_icon.gameObject.SetActive(false);
    }
}
/// <summary>
/// Serializable recipe data. reward is passed as the XP amount of the "Crafted" message.
/// </summary>
[System.Serializable]
public class CraftRecipe
{
    public int ID;
    public int result_item_id;
    public int[] components_id;
    public int reward;
}
