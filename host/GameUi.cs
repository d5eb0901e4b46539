// The Game scene's interface: HUD, windows with slots, option buttons, card, overlays and the named menus.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Tutorial;

static partial class GameScene
{
    /// <summary>
    /// Carries the built components that Build passes on to MainController.
    /// </summary>
    class UiRefs
    {
        public InteractionController interaction;
        public CraftMenu craft;
        public LootableContainer loot;
        public PlayerFrame frame;
        public OverlayController overlay;
        public Text coins;
    }

    /// <summary>
    /// Builds the HUD canvas and a separate Menus canvas, wires the windows to the player, tutor
    /// and cameras, and returns the pieces MainController needs.
    /// </summary>
    static UiRefs Ui(Camera main_camera, Camera ui_camera, PlayerScript player, TutorialController tutor)
    {
        var r = new UiRefs();
        var hud_canvas = Make.Canvas("HUD");
        // With ScreenSpaceCamera and the UI camera as worldCamera, the HUD is drawn by that camera
        // and not by the main one.
        hud_canvas.renderMode = RenderMode.ScreenSpaceCamera;
        hud_canvas.worldCamera = ui_camera;
        var hud = hud_canvas.gameObject;
        // This CanvasGroup spans the whole HUD; it is handed to SpecialUIController as GameUI
        // further down.
        var game_ui = hud.AddComponent<CanvasGroup>();

        // Windows: the backpack, the loot window and the craft menu, side by side.
        var windows = Make.Ui("Windows", hud);
        var backpack = Make.Image("Backpack Window", windows).gameObject.AddComponent<PlayerContainer>();
        // max_size equals the 12 slots made on the next line.
        backpack.max_size = 12;
        backpack.slots = Slots(backpack.gameObject, "Slot", 12);
        // Drop and Use map to the backpack's first and second actions; ActionButton leaves both
        // hidden.
        backpack.action_button1 = ActionButton("Drop", backpack.gameObject, () => backpack.DoAction1());
        backpack.action_button2 = ActionButton("Use", backpack.gameObject, () => backpack.DoAction2());
        backpack.gameObject.SetActive(false);
        player.backpack = backpack;

        var loot = Make.Image("Loot Window", windows).gameObject.AddComponent<LootableContainer>();
        loot.slots = Slots(loot.gameObject, "Loot", 8);
        loot.action_button1 = ActionButton("Collect", loot.gameObject, () => loot.ActionGet());
        // Take All is a plain button; the loot container keeps no reference to it.
        Make.Button("Take All", loot.gameObject, "Take all", () => loot.ActionGetAll());
        loot.ovner_name = Make.Text("Loot Owner", loot.gameObject);
        loot.gameObject.SetActive(false);
        r.loot = loot;

        var craft = Make.Image("Craft Menu", windows).gameObject.AddComponent<CraftMenu>();
        craft.cell_height = 80;
        // Recipe cards go under a Recipes child with a vertical layout, 10 apart, each card 80
        // high.
        craft.parent = Make.Ui("Recipes", craft.gameObject).transform as RectTransform;
        craft.parent.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 10;
        // Twelve cards, numbered from 1 in their names.
        craft.craft_cards = Enumerable.Range(1, 12).Select(i => Card(craft.parent.gameObject, i)).ToList();
        craft.default_craft_recipes = Prefabs.DefaultRecipes;
        // Item ids start at 1, so id N sits at Items[N - 1]; the same indexing recurs for the
        // fortune gold bar, the map item and in Rewards.
        craft.coin = Prefabs.Items[Prefabs.Coin - 1];
        // The fly icon is a child of the HUD rather than of the craft menu, and its target is the
        // Backpack button set as fly_target below.
        var fly = Make.Image("Fly Icon", hud);
        fly.gameObject.SetActive(false);
        craft.fly_icon = fly.transform as RectTransform;
        craft.gameObject.SetActive(false);
        r.craft = craft;

        var wc = windows.AddComponent<WindowController>();
        // WindowController gets the three windows in this order: craft, loot, backpack.
        wc.windows = new OwerlayWindow[] { craft, loot, backpack };
        wc.parent = windows.transform as RectTransform;
        wc.main_camera = main_camera;
        // A hidden HUD image serves as the copy shown while something is dragged.
        var drag = Make.Image("Drag Icon", hud);
        drag.gameObject.SetActive(false);
        wc.dragging_copy = drag.transform;
        // Three masks: ground and water together as the ignore mask, objects as the collision
        // mask, and water alone for the water check.
        wc.ignore_mask = Prefabs.GroundMask | Prefabs.WaterMask;
        wc.collision_mask = Prefabs.ObjectsMask;
        wc.water_check_mask = Prefabs.WaterMask;
        // The build marker is a hidden sprite used as the collision view.
        var build_marker = Make.Obj("Build Marker");
        wc.collision_view = build_marker.AddComponent<SpriteRenderer>();
        build_marker.SetActive(false);
        // Shader.Find returns null if the Transparent shader is not included in the build.
        wc.transp = Shader.Find("Transparent");

        // Player frame: level, XP bar, hp and hunger bars with their restore-for-an-ad buttons.
        var frame_go = Make.Ui("Player Frame", hud);
        var frame = frame_go.AddComponent<PlayerFrame>();
        // The level label starts as "1"; because it is not empty, the loop at the end also gives
        // it a TransScript.
        frame.level_label = Make.Text("Level", frame_go, "1");
        frame.xp_slider = Make.Image("XP Bar", frame_go);
        frame.hp_slider = Bar("HP Bar", frame_go);
        frame.food_slider = Bar("Hunger Bar", frame_go);
        // Each + button restores its stat to full through the player.
        frame.add_hp = Make.Button("Full HP", frame_go, "+", () => player.MaximizeHP()).transform;
        frame.add_food = Make.Button("Full Hunger", frame_go, "+", () => player.MaximizeHunger()).transform;
        r.frame = frame;

        // HUD buttons.
        Make.Button("Craft", hud, "Craft", () => craft.ShowDefaultCraftMenuOrClose());
        var bag_button = Make.Button("Backpack", hud, "Backpack", () => backpack.OpenOrClose());
        craft.fly_target = bag_button.transform as RectTransform;
        // Unequip has no label text; its children show the equipped item's icon and its
        // durability.
        var unequip = Make.Button("Unequip", hud, null, () => player.Unequip()).gameObject;
        // Make.Set names the player's members as strings, so renaming them in PlayerScript means
        // changing these strings too.
        Make.Set(player, "equipable_icon", Make.Image("Equipped Icon", unequip));
        Make.Set(player, "eqiped_item_durability_fill", Make.Image("Equipped Durability", unequip));
        // The lambda looks up MainController.Instance only when clicked, which is why it can be
        // wired before Build creates MainController; the coin count starts at "0".
        var coins = Make.Button("Coins", hud, null, () => MainController.Instance.CoinForAds()).gameObject;
        r.coins = Make.Text("Coin Count", coins, "0");
        Make.Button("XP For Ad", hud, "+25% XP", () => MainController.Instance.Add25PercentXP());
        // The Menus canvas is made here, before the Pause button that needs its controller.
        var special_go = Make.Canvas("Menus").gameObject;
        var special = special_go.AddComponent<SpecialUIController>();
        // "pause" must equal a name in menu_collection below.
        Make.Button("Pause", hud, "Pause", () => special.ShowVoid("pause"));

        var map_script = Make.Ui("Map Controller", hud).AddComponent<MapScript>();
        // The map button starts hidden, and MapScript gets that button's show-hide animation.
        var map_button = Make.Button("Open Map", hud, "Map", () => map_script.ShowMap());
        map_script.map_button = map_button.gameObject.AddComponent<SimpleHideShowAnimation>();
        map_button.gameObject.SetActive(false);

        // The card and the option buttons over a clicked object.
        var inter = Make.Ui("Interaction", hud).AddComponent<InteractionController>();
        inter.player_camera = main_camera;
        inter.UI_camera = ui_camera;
        var card = Make.Image("Object Card", hud).gameObject.AddComponent<IOCard>();
        // The card's own Image is its background.
        card.back = card.GetComponent<Image>();
        card.icon = Make.Image("Card Icon", card.gameObject);
        card.name = Make.Text("Card Name", card.gameObject);
        card.fill = Bar("Card HP", card.gameObject);
        card.gameObject.SetActive(false);
        inter.card = card;
        var options = Make.Ui("Options", hud);
        options.AddComponent<HorizontalLayoutGroup>().spacing = 10;
        inter.buttons_parent = options.transform as RectTransform;
        // Six option buttons in a horizontal row, 10 apart, each hidden and holding an icon child;
        // the array follows their numbers 1 to 6.
        inter.buttons = Enumerable.Range(1, 6).Select(i =>
        {
            var b = Make.Button("Option " + i, options);
            var rib = b.gameObject.AddComponent<RotateInterractionButton>();
            rib.icon = Make.Image("Option " + i + " Icon", b.gameObject);
            b.gameObject.SetActive(false);
            return rib;
        }).ToArray();
        r.interaction = inter;

        var messages = Make.Ui("Messages", hud);
        var mq = messages.AddComponent<MessageQueue>();
        mq.group = messages.AddComponent<CanvasGroup>();
        // Alpha 0 starts the message panel fully transparent.
        mq.group.alpha = 0;
        mq.icon = Make.Image("Message Icon", messages);
        mq.label = Make.Text("Message", messages);
        mq.xp_label = Make.Text("Message XP", messages);

        // The overlay's Animator plays "Sleep", whose events skip the time and wake the player.
        var overlay_go = Make.Ui("Overlay", hud);
        var overlay = overlay_go.AddComponent<OverlayController>();
        overlay.main_camera = main_camera;
        overlay.anim = overlay_go.AddComponent<Animator>();
        // Sleep is 3 long, with Action1 at 1.5 and AnimationEnd at 3; animation events call
        // methods of those names on the Animator's own object, which carries OverlayController.
        overlay.anim.clips = new List<AnimationClip> { Make.Clip("Sleep", 3, null, "Action1", 1.5f, "AnimationEnd", 3f) };
        overlay.damage_popup = Make.Image("Damage Flash", overlay_go, "damage");
        // Both overlay images start hidden.
        overlay.damage_popup.gameObject.SetActive(false);
        overlay.low_hp_overlay = Make.Image("Low HP Overlay", overlay_go, "low_hp");
        overlay.low_hp_overlay.gameObject.SetActive(false);
        r.overlay = overlay;

        var tm_go = Make.Ui("Tutorial Message", hud);
        var tm = tm_go.AddComponent<TutorialMessage>();
        tm.panel = Make.Image("Tutorial Panel", tm_go).gameObject;
        tm.icon = Make.Image("Tutorial Icon", tm.panel);
        tm.text = Make.Text("Tutorial Text", tm.panel);
        // The tutorial controller shows its steps on this panel, which starts hidden.
        tm.panel.SetActive(false);
        tutor.messager = tm;

        // Named menus of SpecialUIController.
        special.GameUI = game_ui;
        // w and pw are reused for each menu's window and each popup's window in turn.
        GameObject w;
        // The menu is a plain SpecialMenu with DailyBonusWindow added to the same object, which is
        // why the slot list asks it for GetComponent<SpecialMenu>.
        var bonus = Menu<SpecialMenu>("Daily Bonus", special_go, out w).gameObject.AddComponent<DailyBonusWindow>();
        Make.Text("Daily Bonus Title", w, "Daily bonus");
        // Four rewards from id-count pairs: 3 wood, 2 berries, 3 arrows, 3 stone.
        bonus.rewards = Rewards(Prefabs.Wood, 3, Prefabs.Berries, 2, Prefabs.Arrow, 3, Prefabs.Stone, 3);
        // Three chest slots.
        bonus.slots = Enumerable.Range(1, 3).Select(i => BonusSlot(w, i)).ToArray();
        GameObject pw;
        bonus.bonus_window = Popup<PopupWindow>("Bonus Popup", w, out pw);
        bonus.bounus_item_icon = Make.Image("Bonus Icon", pw);
        bonus.bonus_item_count = Make.Text("Bonus Count", pw);
        // Collect only hides the popup.
        Make.Button("Take Bonus", pw, "Collect", () => bonus.bonus_window.Hide());
        // Back returns to the game through SpecialUIController.Resume.
        Make.Button("Close Bonus", w, "Back", () => special.Resume());

        // LevelUpWindow is itself the SpecialMenu, so it goes into the slot list directly.
        var level_up = Menu<LevelUpWindow>("Level Up", special_go, out w);
        level_up.header = Make.Text("Level Up Title", w, "Level up!");
        level_up.label = Make.Text("Level Up Text", w);
        Make.Button("Level Up OK", w, "Continue", () => special.Resume());

        var death_menu = Menu<SpecialMenu>("Death Screen", special_go, out w);
        var death = death_menu.gameObject.AddComponent<DeathScreen>();
        Make.Text("Death Title", w, "You died");
        death.fill_xp = Make.Image("Death XP Bar", w);
        death.xp_label = Make.Text("Death XP", w);
        death.hours_label = Make.Text("Hours Survived", w);
        death.level_label = Make.Text("Death Level", w);
        death.double_up_button = Make.Button("Double XP", w, "Double XP", () => death.DoubleXP()).gameObject;
        // Both death-screen buttons start hidden; Continue saves XP first, then loads "Current".
        death.double_up_button.SetActive(false);
        death.continue_button = Make.Button("Continue", w, "Continue", () => { death.SaveXP(); special.LoadLevel("Current"); }).gameObject;
        death.continue_button.SetActive(false);

        var fortune = Menu<SpecialMenu>("Fortune", special_go, out w).gameObject.AddComponent<FortuneWindow>();
        // Six rewards, one for each of the six prize icons made below.
        fortune.rewards = Rewards(Prefabs.Wood, 3, Prefabs.Stone, 3, Prefabs.Berries, 2, Prefabs.Arrow, 5, Prefabs.Fish, 1, Prefabs.Axe, 1);
        var wheel = Make.Ui("Wheel", w);
        fortune.rotation_wheel = wheel.transform;
        fortune.icons = Enumerable.Range(1, 6).Select(i => Make.Image("Prize " + i, wheel)).ToArray();
        fortune.gold_bar = Prefabs.Items[Prefabs.Coin - 1];
        fortune.my_gold = Make.Text("Fortune Coins", w);
        // Two spin buttons, one calling PlayGold and one calling PlayAds.
        fortune.play_gold = Make.Button("Spin For Coin", w, "Spin", () => fortune.PlayGold());
        fortune.play_ads = Make.Button("Spin For Ad", w, "Spin", () => fortune.PlayAds());
        fortune.added = Popup<PopupWindow>("Prize Popup", w, out pw);
        fortune.won_icon = Make.Image("Prize Icon", pw);
        fortune.count_object = Make.Ui("Prize Count Box", pw);
        fortune.count_label = Make.Text("Prize Count", fortune.count_object);
        // The prize count box starts hidden.
        fortune.count_object.SetActive(false);
        Make.Button("Take Prize", pw, "Collect", () => fortune.added.Hide());
        Make.Button("Close Fortune", w, "Back", () => special.Resume());

        var map_menu = Menu<SpecialMenu>("Map Menu", special_go, out w);
        map_script.map_image = Make.Image("Map Image", w);
        map_script.map_image_transform = map_script.map_image.transform as RectTransform;
        // The map image is fixed at 400 by 400.
        map_script.map_image_transform.sizeDelta = new Vector2(400, 400);
        map_script.player_icon = Make.Sprite("player");
        map_script.map_icon_pfb = Prefabs.MapIcon;
        // Four object ids are listed: chest, workbench, bed and garden bed.
        map_script.objects_id_to_show = new List<int> { Prefabs.Chest, Prefabs.Workbench, Prefabs.Bed, Prefabs.GardenBed };
        map_script.map_io = Prefabs.Items[Prefabs.Map - 1];
        Make.Button("Close Map", w, "Back", () => special.Resume());

        var pause = Menu<SpecialMenu>("Pause Menu", special_go, out w);
        pause.gameObject.AddComponent<Pause>();
        Make.Button("Resume", w, "Resume", () => special.Resume());
        // Restart and Menu both save before loading, the first reloading "Current", the second
        // going to "Menu".
        Make.Button("Restart", w, "Restart", () => special.LoadLevelAndSave("Current"));
        Make.Button("Exit To Menu", w, "Menu", () => special.LoadLevelAndSave("Menu"));

        // Each name is the key a menu is opened by, e.g. "pause" from the Pause button; bonus and
        // fortune pass their SpecialMenu component, while the others already are SpecialMenus.
        special.menu_collection = new[]
        {
            Slot("bonus", bonus.GetComponent<SpecialMenu>()), Slot("level_up", level_up),
            Slot("lose", death_menu), Slot("fortune", fortune.GetComponent<SpecialMenu>()),
            Slot("map", map_menu), Slot("pause", pause),
        };

        // The fixed labels are localization keys, translated at their Start.
        foreach (var root in new[] { hud, special_go })
            foreach (var t in root.GetComponentsInChildren<Text>(true))
                if (t.text != "")
                    t.gameObject.AddComponent<TransScript>();
        // The loop above includes inactive children, so labels in hidden windows get their
        // TransScript too; texts made empty, such as names and counts, are skipped.
        return r;
    }

    /// <summary>
    /// Pairs a menu with the name it is shown by.
    /// </summary>
    static SpecialUIController.WindowInfoSlot Slot(string name, SpecialMenu menu)
    {
        return new SpecialUIController.WindowInfoSlot { name = name, menu = menu };
    }

    /// <summary>
    /// Reads ids and counts as alternating pairs: (Wood, 3, Berries, 2) gives two rewards; the i +
    /// 1 &lt; Length test drops a trailing unpaired id.
    /// </summary>
    static FortuneWindow.FortuneReward[] Rewards(params int[] id_count)
    {
        var list = new List<FortuneWindow.FortuneReward>();
        for (int i = 0; i + 1 < id_count.Length; i += 2)
            list.Add(new FortuneWindow.FortuneReward(new IORef(Prefabs.Items[id_count[i] - 1]), id_count[i + 1]));
        return list.ToArray();
    }

    /// <summary>A named menu: a backdrop and a window, hidden until SpecialUIController shows it.</summary>
    static T Menu<T>(string name, GameObject parent, out GameObject window) where T : SpecialMenu
    {
        var go = Make.Ui(name, parent);
        var menu = go.AddComponent<T>();
        // back and window are set by name through Make.Set, while Popup assigns its fields
        // directly.
        Make.Set(menu, "back", Make.Image(name + " Back", go));
        window = Make.Image(name + " Window", go).gameObject;
        Make.Set(menu, "window", window.transform);
        // The whole menu, backdrop included, starts inactive.
        go.SetActive(false);
        return menu;
    }

    /// <summary>
    /// Built like Menu, with a shadow instead of a backdrop; used for the bonus and prize popups
    /// inside their menu windows.
    /// </summary>
    internal static T Popup<T>(string name, GameObject parent, out GameObject window) where T : PopupWindow
    {
        var go = Make.Ui(name, parent);
        var p = go.AddComponent<T>();
        p.shadow = Make.Image(name + " Shadow", go);
        window = Make.Image(name + " Window", go).gameObject;
        p.window = window.transform;
        go.SetActive(false);
        return p;
    }

    static DailyBonusSlot BonusSlot(GameObject parent, int i)
    {
        string name = "Bonus Chest " + i;
        var b = Make.Button(name, parent);
        var s = b.gameObject.AddComponent<DailyBonusSlot>();
        s.button = b;
        // The closed sprite is the chest item's own ITEM sprite; the open one is a separate
        // chest_open sprite.
        s.closed_chest_sprite = Make.Sprite("ITEM" + Prefabs.Chest);
        s.opened_chest_sprite = Make.Sprite("chest_open");
        s.chest_image = Make.Image(name + " Image", b.gameObject, "ITEM" + Prefabs.Chest);
        s.chest = s.chest_image.transform;
        s.open_free = Make.Text(name + " Free", b.gameObject, "Free").gameObject;
        // The Free label shows at first; the Ad label starts hidden.
        s.open_ads = Make.Text(name + " For Ad", b.gameObject, "Ad").gameObject;
        s.open_ads.SetActive(false);
        s.highlight = Make.Image(name + " Glow", b.gameObject, "highlight").gameObject;
        // Clicking the slot's button calls its Open.
        b.onClick.AddListener(() => s.Open());
        return s;
    }

    static ContainerSlot[] Slots(GameObject window, string prefix, int count)
    {
        // Slots are numbered from 1, e.g. "Slot 1" to "Slot 12" for the backpack, each with an
        // icon, a durability fill and a hidden highlight.
        return Enumerable.Range(1, count).Select(i =>
        {
            string name = prefix + " " + i;
            var s = Make.Image(name, window).gameObject.AddComponent<ContainerSlot>();
            s.icon = Make.Image(name + " Icon", s.gameObject);
            s.durability_fill = Make.Image(name + " Durability", s.gameObject);
            s.highlight = Make.Image(name + " Highlight", s.gameObject, "highlight").gameObject;
            s.highlight.SetActive(false);
            return s;
        }).ToArray();
    }

    /// <summary>A window's action button; its label shows the translated action.</summary>
    static ContainerActionButton ActionButton(string name, GameObject parent, System.Action click)
    {
        // The name is also the label text, e.g. "Drop", which the final loop in Ui then marks for
        // translation.
        var b = Make.Button(name, parent, name, click);
        var a = b.gameObject.AddComponent<ContainerActionButton>();
        a.button = b;
        // Finds the label by the child name name + " Label", so it needs Make.Button to name the
        // label that way.
        a.label = b.transform.Find(name + " Label").GetComponent<Text>();
        b.gameObject.SetActive(false);
        return a;
    }

    /// <summary>
    /// A recipe card: a button, an icon, a name and five part images numbered from 1.
    /// </summary>
    static CraftCard Card(GameObject parent, int i)
    {
        string name = "Recipe " + i;
        var b = Make.Button(name, parent);
        var c = b.gameObject.AddComponent<CraftCard>();
        c.button = b;
        c.icon = Make.Image(name + " Icon", b.gameObject);
        c.label = Make.Text(name + " Name", b.gameObject);
        c.components = Enumerable.Range(1, 5).Select(k => Make.Image(name + " Part " + k, b.gameObject)).ToArray();
        return c;
    }

    /// <summary>
    /// A two-layer fill bar with an aux fill and a main fill, at animation speed 2.
    /// </summary>
    static NiceFillBar Bar(string name, GameObject parent)
    {
        var go = Make.Ui(name, parent);
        var bar = go.AddComponent<NiceFillBar>();
        bar.aux_fill = Make.Image(name + " Aux", go);
        bar.main_fill = Make.Image(name + " Fill", go);
        bar.animation_speed = 2;
        return bar;
    }
}
