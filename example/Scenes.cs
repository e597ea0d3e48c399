// The engine's part for the example: builds the game's two scenes in code, as the editor's scene
// files would, with the tags, the wiring and the plainest values that the scripts expect.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each builder fills the static fields below that Program reads; Begin empties the button and
/// panel lists left by the previous scene.
/// </summary>
static class Scenes
{
    // The build pieces in the order QuickPanel picks them; no quick-bar item builds index 2.
    static readonly string[] pieces = { "floor_wood", "stairs_wood", "chair", "Campfire", "block_wood",
        "block_stone", "block_iron", "floor_iron", "floor_stone", "Bed", "stairs_stone", "stairs_iron", "table",
        "bookshelf", "wall_wood", "wall_stone", "wall_iron", "door_wood", "door_stone", "door_iron",
        "window_wood", "window_stone", "window_iron" };
    /// <summary>
    /// 10 is the layer of the raft, the island and the piece templates, the layer
    /// SupportPreviewObject counts. 2 is the layer Unity names Ignore Raycast, given to the
    /// previews.
    /// </summary>
    const int buildLayer = 10, ignoreRaycast = 2;

    // What the host reaches in the loaded scene.
    public static int current;
    /// <summary>
    /// Each button of the loaded scene as name, object and action. Names may repeat, and the host
    /// takes the first one active in the hierarchy.
    /// </summary>
    public static readonly List<(string name, GameObject on, Action<int> press)> buttons = new List<(string, GameObject, Action<int>)>();
    /// <summary>
    /// Named objects that look lists while they are active: the panels, plus the cancel and rotate
    /// buttons.
    /// </summary>
    public static readonly Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
    public static Transform model, player, cam, quickBar, shark;
    public static GameObject drop;
    public static PlayerStats stats;
    public static Inventory inventory;
    public static Building building;
    public static ItemDatabase items;

    public static void Menu()
    {
        Transform root = Begin(0, "Menu");
        GameObject canvas = Make("Canvas", root);
        MainMenu main = canvas.AddComponent<MainMenu>();
        LoadinMenu loadin = canvas.AddComponent<LoadinMenu>();
        // The menu's actions ignore the number the host passes.
        Button("play", canvas, n => main.ButtonPlay());
        Button("continue", canvas, n => loadin.LoadGame());
        model = Make("Model", root).AddComponent<MenuObjectRotate>().transform;
        Make("Ads", root).AddComponent<AdsInit>();
        // Activating the root wakes the whole tree at once, so every Awake runs after all the
        // wiring above; Start follows in the next frame.
        root.gameObject.SetActive(true);
    }

    public static void Sea()
    {
        Transform root = Begin(1, "Sea");
        // Engine.Frame starts and updates scripts in the order their objects were created, so the
        // item database comes before the sea's other scripts.
        items = Make("ItemDatabase", root, "ItemDatabase").AddComponent<ItemDatabase>();
        GameObject prefabs = Make("Prefabs", root);
        // The templates live under this inactive object, so they never wake or update, and tag
        // searches skip them. Each template's own active flag stays true, so Instantiate gives a
        // live copy at the root.
        prefabs.SetActive(false);

        // The body is a 1 by 2 by 1 box at y 1.5, tagged Player.
        GameObject body = Box("Player", root, new Vector3(0, 1.5f, 0), new Vector3(1, 2, 1), 0, "Player");
        player = body.transform;
        // Make sets a world position after parenting, so the camera sits at world y 2.1, 0.6 above
        // the body's origin. The positive x angle of 30 tilts it downward.
        cam = Make("Camera", player, null, new Vector3(0, 2.1f, 0)).transform;
        cam.localEulerAngles = new Vector3(30, 0, 0);
        // The raft and island fall in the layer mask given to Building below; only the island is
        // tagged Terrain.
        Box("Raft", root, Vector3.zero, new Vector3(10, 1, 10), buildLayer);
        Box("Island", root, new Vector3(9, 0.5f, 0), new Vector3(6, 2, 6), buildLayer, "Terrain");

        GameObject game = Make("Game", root);
        inventory = game.AddComponent<Inventory>();
        building = game.AddComponent<Building>();
        MenuScript menu = game.AddComponent<MenuScript>();
        Ads ads = game.AddComponent<Ads>();
        Purchaser purchaser = game.AddComponent<Purchaser>();
        Load load = game.AddComponent<Load>();
        // Load, Purchaser and Ads share the one Inventory.
        load._inventory = purchaser._inventory = ads._inv = inventory;
        load._build = building;

        // The HUD's three parts, which death and pause hide.
        Transform canvas = Make("Canvas", root).transform;
        GameObject bars = Panel("bars", canvas), quick = Panel("quick bar", canvas), hud = Panel("buttons", canvas);
        stats = body.AddComponent<PlayerStats>();
        stats.healthSlider = Make("Health", bars.transform).AddComponent<Slider>();
        stats.hungrySlider = Make("Food", bars.transform).AddComponent<Slider>();
        stats.thirstSlider = Make("Water", bars.transform).AddComponent<Slider>();
        // All three bars top out at 100 and fall at rate 1.
        stats.maxHealth = stats.maxHungry = stats.maxThirst = 100;
        stats.healthFallRate = stats.hungryFallRate = stats.thirstFallRate = 1;
        stats.deathScript = menu;
        ads._player = stats;
        menu.adsShow = ads;
        menu.canvasUI = new[] { bars, quick, hud };

        Button("pause", hud, n => menu.Pause());
        Button("save", hud, n => load.Save());
        Button("craft", hud, n => inventory.CraftUI());
        Button("build", hud, n => building.UseButton());
        // switch N passes N straight on as the piece index.
        Button("switch", hud, n => building.SwitchCurrentBuilding(n));
        Button("buy", hud, n => purchaser.BuyConsumable());
        // cancel and rotate are also put in panels, so look shows them when visible. They start
        // hidden, and QuickPanel and Building hold references to them.
        GameObject cancel = Button("cancel", hud, n => building.CancelBuild());
        GameObject rotate = Button("rotate", hud, n => building.RotateBuild());
        panels["cancel"] = cancel;
        panels["rotate"] = rotate;
        cancel.SetActive(false);
        rotate.SetActive(false);

        DestroyItem destr = quick.AddComponent<DestroyItem>();
        quickBar = quick.transform;
        // Six quick-bar slots. countSLot is the slot's index, the same N that the host's click N
        // uses.
        for (int i = 0; i < 6; i++)
        {
            QuickPanel slot = Slot("Quick" + i, quick.transform).AddComponent<QuickPanel>();
            slot.buildObj = building;
            slot.cancelButton = cancel;
            slot.rotateButton = rotate;
            slot.countSLot = i;
            slot.destr = destr;
            slot.player = stats;
        }

        // The inventory: the grid holds only the slots, and the drop area lies beside it.
        GameObject invUI = Panel("inventory", canvas);
        GameObject grid = Make("Grid", invUI.transform);
        // The drop area, tagged DropItem, sits beside the grid and not in it, so it is no
        // inventory slot; like a slot, it carries Outline and SlotEffect.
        drop = Make("Drop", invUI.transform, "DropItem");
        drop.AddComponent<Outline>();
        drop.AddComponent<SlotEffect>();
        // The item template carries the Image and CanvasGroup whose raycast flags decide, in
        // Program.Target, whether the item or its slot takes the pointer.
        GameObject item = Make("Item", prefabs.transform);
        item.AddComponent<Image>();
        item.AddComponent<CanvasGroup>();
        item.AddComponent<ItemObj>();
        inventory.slotAmount = 30;
        inventory.slotParent = grid;
        inventory.slotPrefab = Slot("Slot", prefabs.transform);
        inventory.itemPrefab = item;
        inventory.invUI = invUI;

        GameObject craftUI = Panel("craft view", canvas);
        CraftPanel craftPanel = craftUI.AddComponent<CraftPanel>();
        // Two recipe pads. The first makes item 5 from items 3, 18, 22 and 23, and the second
        // makes item 14 from 25, 11, 4 and 3.
        craftPanel.recepts = new[] { Recipe(craftUI, grid, 5, 3, 18, 22, 23), Recipe(craftUI, grid, 14, 25, 11, 4, 3) };
        // With the second pad hidden, look's tag search finds the first.
        craftPanel.recepts[1].SetActive(false);
        Button("recipe", craftUI, n => craftPanel.ButtonCraft(n));
        Button("make", craftUI, n => craftPanel.GetCraft());
        inventory.craftUI = craftUI;
        // upCraftUI starts as the first pad's Craft.
        inventory.upCraftUI = craftPanel.recepts[0].GetComponent<Craft>();

        menu.deathUI = Panel("death", canvas);
        // The death panel has restart and menu, and the pause panel has its own menu button; the
        // host picks whichever is visible.
        Button("restart", menu.deathUI, n => menu.Restart());
        Button("menu", menu.deathUI, n => menu.MenuGo());
        menu.pauseUI = Panel("pause", canvas);
        Button("resume", menu.pauseUI, n => menu.UnPause());
        Button("menu", menu.pauseUI, n => menu.MenuGo());
        menu.kitPanel = Panel("kit", canvas);
        Button("reward", menu.kitPanel, n => ads.ShowRewardAd(n));
        // These are hidden before the root is activated, so Wake stops at them, and their scripts
        // get Awake only when a panel is first shown.
        foreach (GameObject panel in new[] { invUI, craftUI, menu.deathUI, menu.pauseUI, menu.kitPanel })
            panel.SetActive(false);

        // Each piece: the placed template on the build layer, and its preview that rays pass through.
        Material white = new Material();
        // The white material made above is shared by every preview's sharedMaterials.
        for (int i = 0; i < pieces.Length; i++)
        {
            // The template is 1 by 1 by 1 on the build layer. Its preview is 0.9 across, on layer
            // 2, and carries the renderer and PreviewObject.
            GameObject prefab = Box(pieces[i], prefabs.transform, Vector3.zero, Vector3.one, buildLayer);
            GameObject preview = Box(pieces[i] + " preview", prefabs.transform, Vector3.zero, Vector3.one * 0.9f, ignoreRaycast);
            preview.AddComponent<MeshRenderer>().sharedMaterials = new[] { white };
            preview.AddComponent<PreviewObject>();
            building.objects.Add(new BuildObjects { prefab = prefab, name = pieces[i], preview = preview });
        }
        // objects[3] is Campfire by the order of pieces, so reordering pieces moves the fire light
        // to another template.
        GameObject campfire = building.objects[3].prefab;
        campfire.AddComponent<FireLightScript>().fireLight = campfire.AddComponent<Light>();
        building.cam = cam;
        // A layer mask, not a layer number: bit 10, or 1024.
        building.layer = 1 << buildLayer;
        building.buttonCancel = cancel;
        building.rotateButton = rotate;
        building.destr = destr;

        // The sea, and the shark that patrols the raft's corners.
        DeathScriptWater water = Box("Water", root, new Vector3(0, -5, 0), new Vector3(200, 9, 200)).AddComponent<DeathScriptWater>();
        // The water is centred at y -5 and 9 high, so it spans y -9.5 to -0.5 over 200 by 200. The
        // shark starts at (8, -1, 8) inside it.
        GameObject fish = Box("Shark", root, new Vector3(8, -1, 8), new Vector3(2, 1, 2));
        fish.AddComponent<NavMeshAgent>();
        water.shark = fish.AddComponent<SharkAI>();
        shark = fish.transform;
        water.shark._player = body;
        water.shark.points = new Transform[4];
        // The four points, in x and z at y -1, are (8, 8), (-8, 8), (-8, -8) and (8, -8), going
        // round the raft's corners in turn.
        for (int i = 0; i < 4; i++)
            water.shark.points[i] = Make("Point" + i, root, null, new Vector3(i == 1 || i == 2 ? -8 : 8, -1, i < 2 ? 8 : -8)).transform;
        // deathPlayer is private in SharkAI and set by reflection. If that field is renamed,
        // GetField gives null and SetValue throws.
        typeof(SharkAI).GetField("deathPlayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(water.shark, menu);

        // Six floating boxes that drift into the drain: three headings, two boxes each.
        SpawnItems spawner = Make("Spawner", root).AddComponent<SpawnItems>();
        // Both arrays are indexed alike: box i spawns at spot i.
        spawner.resBox = new GameObject[6];
        spawner.positionBox = new Transform[6];
        Vector3[] spots = { new Vector3(-35, -0.5f, -20), new Vector3(-33, -0.5f, -20), new Vector3(-20, -0.5f, -35),
            new Vector3(-20, -0.5f, -33), new Vector3(-35, -0.5f, -50), new Vector3(-33, -0.5f, -50) };
        for (int i = 0; i < 6; i++)
        {
            GameObject box = Box("Box" + i, prefabs.transform, Vector3.zero, Vector3.one, 0, "FoodItem");
            // Box i gets the i-th HungerType value, 0 to 5.
            box.AddComponent<FoodItem>().hungerType = (FoodItem.HungerType)i;
            spawner.resBox[i] = box;
            // The spots are the spawner's children, each at a world position.
            spawner.positionBox[i] = Make("Spot" + i, spawner.transform, null, spots[i]).transform;
        }
        // The drain spans x -39 to -29 and z -40 to -30, so none of the six spots lies in it at
        // the start.
        Box("Drain", root, new Vector3(-34, -0.5f, -35), new Vector3(10, 4, 10)).AddComponent<DestroyItem>();

        root.gameObject.SetActive(true);
    }

    // A scene is built under an inactive root, so that nothing wakes before it is wired.
    static Transform Begin(int scene, string name)
    {
        // The objects of the scene being left are already marked destroyed by Engine.Frame when
        // this runs, so their buttons and panels are dropped here.
        current = scene;
        buttons.Clear();
        panels.Clear();
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root.transform;
    }

    static GameObject Make(string name, Transform parent, string tag = null, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        // A null tag keeps Untagged.
        go.tag = tag ?? go.tag;
        go.transform.SetParent(parent);
        // The position is set after parenting and is a world position.
        go.transform.position = position;
        return go;
    }

    static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, int layer = 0, string tag = null)
    {
        GameObject go = Make(name, parent, tag, position);
        go.layer = layer;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    static GameObject Panel(string name, Transform parent)
    {
        // Registers the panel under its name; a repeated name replaces the earlier entry.
        return panels[name] = Make(name, parent);
    }

    static GameObject Button(string name, GameObject panel, Action<int> press)
    {
        // The button is a child of its panel, so it counts as on screen only while the panel is
        // active.
        GameObject button = Make(name, panel.transform);
        buttons.Add((name, button, press));
        return button;
    }

    static GameObject Slot(string name, Transform parent)
    {
        // Inventory and quick-bar slots share this shape: tagged Slot, with an Image, an Outline
        // and a SlotEffect.
        GameObject slot = Make(name, parent, "Slot");
        slot.AddComponent<Image>();
        slot.AddComponent<Outline>();
        slot.AddComponent<SlotEffect>();
        return slot;
    }

    // A recipe pad: its first four children show the ingredients, one of each needed.
    static GameObject Recipe(GameObject view, GameObject grid, int itemId, params int[] ingredients)
    {
        GameObject pad = Make("Recipe" + itemId, view.transform, "CraftPad");
        // Look reads the pad's children 0 to 3 as the ingredient images, so these must stay its
        // first four children.
        for (int i = 0; i < 4; i++)
            Make("Ingredient" + i, pad.transform).AddComponent<Image>();
        Craft craft = pad.AddComponent<Craft>();
        craft.inventory = inventory;
        craft.invUI = grid;
        craft.itemId = itemId;
        // Look indexes array 0 to 3, so each recipe passes four ingredients.
        craft.array = ingredients;
        // Needs one of each ingredient, and no ingredient is marked green at the start.
        craft.count = new[] { 1, 1, 1, 1 };
        craft.isGreen = new bool[4];
        return pad;
    }
}
