/*
 * The game's scenes, built in code as the editor would have saved them: only the objects,
 * components and Inspector values that the scripts use. Art is blank: a sprite, clip, text asset
 * or effect is a plain named object. Objects are made in the order the scripts must start in:
 * what looks things up in Start comes before the managers, whose Start hides the player.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.VFX;

/// <summary>
/// Register gives Host one builder for each scene name. Each builder makes its objects with Obj and
/// fills their components through Add, which copies every property of an anonymous object into the
/// component field of the same name by reflection. A builder passes the components it has just made
/// into the values of later ones, so a reference can only point at something built above it.
/// Two-way links are closed by a plain assignment once both ends exist. The level builders share
/// helpers for the HUD texts, the pause Panel, animals, boosts and the pickup values from Item.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are layer indices, not masks; Rig turns InteractableLayer into the one-bit mask 1
    /// &lt;&lt; 6 = 64.
    /// </summary>
    const int AnimalLayer = 3, InteractableLayer = 6;

    public static void Register()
    {
        Host.Register("MainMenu", MainMenu);
        Host.Register("Level1", Level1);
        Host.Register("Village", Village);
        Host.Register("Level2", Level2);
        Host.Register("Credits", Credits);
    }

    static void MainMenu()
    {
        var menu = Obj("Menu");
        menu.Add<Canvas>();
        var scenes = Obj("ScenesManager").Add<ScenesManager>();
        var controls = Obj("ControlsPanel", parent: menu.transform);
        Text("ControlsText", controls.transform, "WASD walk, mouse look, Space jump, C crouch, F pick up, Q drop, right click use or open, "
            + "left click fire, mouse wheel choose a slot, Escape pause");
        // Start is kept in a local because two components take the same Button: UIManagerMainMenu
        // as startButton and UIGameMenu as m_NewGameButton.
        var start = Button("Start", menu.transform);
        // Each property name must equal a field of UIManagerMainMenu, private or not, or Set
        // throws MissingFieldException; mainText takes the title's GameObject, not its text
        // component.
        menu.Add<UIManagerMainMenu>(new
        {
            mainText = Text("Title", menu.transform, "Catch the runaway animals!").gameObject,
            quitButton = Button("Quit", menu.transform),
            startButton = start,
            controlsButton = Button("Controls", menu.transform),
            controlsPanel = controls,
            backButton = Button("Back", menu.transform),
            quitShadow = Shadow("QuitShadow", menu.transform),
            startShadow = Shadow("StartShadow", menu.transform),
            backShadow = Shadow("BackShadow", menu.transform),
            controlsShadow = Shadow("ControlsShadow", menu.transform),
        });
        menu.Add<UIGameMenu>(new { m_NewGameButton = start });
        Obj("Version", parent: menu.transform).Add<Version>(new { versionText = Text("VersionText", menu.transform) });
    }

    static void Level1()
    {
        // The camera is tagged MainCamera, the tag Camera.main searches for. It is a root object
        // rather than a child of the player, and the same component goes to PlayerLook and to
        // GameManager.
        var cam = Obj("Main Camera", V(0, 1.1f, 0), tag: "MainCamera").Add<Camera>();
        // Rig runs before GameManager's values are built, since those look up the
        // InventoryUIManager among the player's children and the CameraRig object by its tag.
        var player = Rig(cam);
        var hud = Obj("HUD").Add<Canvas>().transform;
        var mainText = Text("MainText", hud);
        var timer = Text("Timer", hud);
        var counter = Text("Counter", hud, "0");
        var uiText = Text("UIText", hud, "F pick up, Q drop, throw them into the lava!");
        var speedText = Text("SpeedTimer", hud);
        // The prompt is kept in no local and given to no component here; only its promptText tag
        // leads to it.
        Text("Prompt", hud, tag: "promptText");
        var scenes = Obj("ScenesManager").Add<ScenesManager>();
        var newGame = Button("NewGame", hud);
        var mainMenu = Button("MainMenu", hud, scenes.LoadMainMenu);
        hud.gameObject.Add<UIGameMenu>(new { m_NewGameButton = newGame });
        // Logic must exist before Panel, whose Restart button takes logic.RestartGame as a
        // delegate bound to this instance.
        var logic = Obj("Logic", tag: "Logic").Add<LogicScript>(new { scoreText = counter, timerText = timer });
        var panel = Panel(hud, scenes, logic.RestartGame);

        // A 4 by 1 by 4 trigger box centred 10 ahead of the origin; the Level1 animals get Lava as
        // weaponTag, the same string as this object's tag.
        var lava = Obj("LavaPit", V(0, 0, 10), tag: "Lava");
        lava.Add<BoxCollider>(new { size = V(4, 1, 4), isTrigger = true });
        lava.Add<Lava>(new { logic });
        var smoke = Smoke();
        var animals = new[]
        {
            Animal("Cow", V(0, 1, 3), smoke, "Lava"),
            Animal("Pig", V(4, 1, 3), smoke, "Lava"),
            Animal("Sheep", V(-4, 1, 3), smoke, "Lava"),
        };
        Boost("SpeedBoost", V(0, 0.5f, -3));

        var manager = Obj("GameManager").Add<GameManager>(new
        {
            mainText,
            timerText = timer,
            counterText = counter,
            UIText = uiText,
            speedTimerText = speedText,
            scenesManager = scenes,
            logic,
            mainMenuButton = mainMenu,
            newGameButton = newGame,
            inventoryCanvas = player.transform.GetComponentInChildren<InventoryUIManager>().GetComponent<Canvas>(),
            animals,
            player,
            playerStuff = Obj("PlayerStuff"),
            controlPanel = panel,
            cameraPosition = GameObject.FindGameObjectWithTag("CameraRig").transform,
            cam,
        });
        // GameManager holds logic and logic holds GameManager; the back link can only be set once
        // both exist, so it is assigned after Add.
        logic.gameManager = manager;
    }

    /// <summary>
    /// No player or camera is built here; by the comment on Rig, the player made in Level1 carries
    /// on, and SpawnPlayer sits on a SpawnPoint at height 0.5.
    /// </summary>
    static void Village()
    {
        var hud = Obj("HUD").Add<Canvas>().transform;
        var mainText = Text("MainText", hud);
        var timer = Text("Timer", hud);
        var warning = Text("Warning", hud, "The animals are coming, get ready!");
        var speedText = Text("SpeedTimer", hud);
        Text("Prompt", hud, tag: "promptText");
        var noteImage = Obj("NoteImage", parent: hud).Add<Image>(new { sprite = new Sprite { name = "paper" } });
        // Only the Image component is disabled, not its object, so Show lists NoteImage as image
        // hidden while its NoteText child stays active and is listed too.
        noteImage.enabled = false;
        var noteText = Text("NoteText", noteImage.transform);
        Obj("Stuff", V(0, 6, -6), tag: "Stuff");
        var waves = Obj("Waves");
        var scenes = waves.Add<ScenesManager>();
        var logic = waves.Add<VillageLogic>(new { scenesManager = scenes, mainText, timerText = timer });
        waves.Add<WaveController>(new { mainText });
        var panel = Panel(hud, scenes, logic.RestartGame);
        Obj("SpawnPoint", V(0, 0.5f, 0)).Add<SpawnPlayer>();
        Obj("PlayerUISetup").Add<PlayerUISetup>();

        // The pellet's Fire tag is the weaponTag that the Level2 animals get.
        var pellet = Host.Prefab("Pellet");
        pellet.tag = "Fire";
        var pelletBody = pellet.Add<Rigidbody>(new { useGravity = false });
        pellet.Add<SphereCollider>(new { radius = 0.2f, isTrigger = true });
        pellet.Add<Flame>();
        pellet.Add<ColliderTimer>();
        var flamethrower = Obj("Flamethrower", V(3, 0.5f, 0));
        var gunCollider = flamethrower.Add<BoxCollider>();
        var flame = Obj("Flame", V(0, 0, 0.6f), flamethrower.transform).Add<VisualEffect>();
        // Item adds a Rigidbody to the flamethrower as its rb and pairs the shared pickup values
        // with this item's gunCollider; Add splits the pair and sets both.
        var pickup = flamethrower.Add<FlameThrowPickup>(Item("flamethrowerIcon", flamethrower, new { gunCollider }));
        // FlameThrower is added after the pickup because it takes that FlameThrowPickup among its
        // values.
        flamethrower.Add<FlameThrower>(new { flamethrower = flame, flameThrowPickup = pickup });
        var nozzle = Obj("Nozzle", V(0, 0, 0.6f), flamethrower.transform);
        nozzle.Add<ColliderSpawner>(new { spawner = nozzle.transform, colliderSphere = pelletBody });

        var basket = Obj("Basket", V(-3, 0.5f, 0), tag: "Basket");
        var basketCollider = basket.Add<BoxCollider>();
        var slots = new[] { Obj("BasketSlot1", V(-0.2f, 0.4f, 0), basket.transform).transform, Obj("BasketSlot2", V(0.2f, 0.4f, 0), basket.transform).transform };
        basket.Add<Basket>(new { slotLocations = slots });
        basket.Add<BasketPickup>(Item("basketIcon", basket, new { basketCollider }));

        // The door is on InteractableLayer, so it falls inside the mask that Rig gives
        // PlayerInteract; Chest and Note below share that layer.
        var door = Obj("Door", V(0, 1, 8), layer: InteractableLayer);
        door.Add<BoxCollider>(new { size = V(2, 2, 0.2f) });
        // door.Add<Animator>() runs while the values are built, so the Animator is on the door
        // before Door is added; the same holds for Chest's two Animators, the second on its
        // ChestLid child.
        door.Add<Door>(new
        {
            animator = door.Add<Animator>(),
            doorOpen = new AudioClip { name = "doorOpen" },
            doorClose = new AudioClip { name = "doorClose" },
            promptMessage = "Open the door (right click)",
            promptMessage2 = "Close the door (right click)",
        });
        var chest = Obj("Chest", V(4, 1, 8), layer: InteractableLayer);
        chest.Add<BoxCollider>();
        chest.Add<Chest>(new
        {
            animator = chest.Add<Animator>(),
            FTanimator = Obj("ChestLid", parent: chest.transform).Add<Animator>(),
            promptMessage = "Open the chest (right click)",
            promptMessage2 = "Close the chest (right click)",
        });
        var note = Obj("Note", V(-4, 1, 8), layer: InteractableLayer);
        note.Add<BoxCollider>(new { size = V(1, 1, 0.2f) });
        // Note's image and text are the hidden HUD NoteImage and its NoteText, while noteObj is a
        // Paper child of the note itself.
        var noteScript = note.Add<Note>(new
        {
            noteTxt = new TextAsset("They are coming back tonight. Burn them before they reach the village!") { name = "note" },
            note = noteImage,
            noteText,
            noteObj = Obj("Paper", parent: note.transform),
            pageTurn = new AudioClip { name = "pageTurn" },
            promptMessage = "Read the note (right click)",
            promptMessage2 = "Put the note down (right click)",
        });
        // The trigger spans x from -5 to -3 and z from 5 to 8 (centre 6.5, size 3), so it ends at
        // the note's own z of 8.
        var noteTrigger = Obj("NoteTrigger", V(-4, 0.5f, 6.5f));
        noteTrigger.Add<BoxCollider>(new { size = V(2, 1, 3), isTrigger = true });
        noteTrigger.Add<NoteAppear>(new { noteImage });
        Boost("SpeedBoost", V(0, 0.5f, -3));

        // The VillageManager is made last, and its reference is then written into the Note
        // component built above, which could not take it in its own values.
        noteScript.villageManager = Obj("VillageManager").Add<VillageManager>(new
        {
            mainText,
            timerText = timer,
            warningText = warning,
            speedBoostText = speedText,
            scenesManager = scenes,
            logic,
            controlPanel = panel,
            flamethrower,
            basket,
        });
    }

    static void Level2()
    {
        var hud = Obj("HUD").Add<Canvas>().transform;
        var mainText = Text("MainText", hud);
        var timer = Text("Timer", hud);
        var counter = Text("Counter", hud, "0");
        var speedText = Text("SpeedTimer", hud);
        Text("Prompt", hud, tag: "promptText");
        var scenes = Obj("ScenesManager").Add<ScenesManager>();
        var newGame = Button("NewGame", hud);
        var mainMenu = Button("MainMenu", hud, scenes.LoadMainMenu);
        hud.gameObject.Add<UIGameMenu>(new { m_NewGameButton = newGame });
        Obj("Stuff", V(0, 6, -6), tag: "Stuff");
        var logic = Obj("Logic", tag: "Logic").Add<Level2Logic>(new { scoreText = counter, timerText = timer });
        var panel = Panel(hud, scenes, logic.RestartGame);
        Obj("SpawnPoint", V(0, 0.5f, 0)).Add<SpawnPlayer>();
        Obj("PlayerUISetup").Add<PlayerUISetup>();

        var path = Obj("Path").Add<Path>();
        // Path sits at the origin, so these local positions are also world positions. Waypoints
        // are added far to near: z 24, then 14, then 5. AnimalMove starts at index 0 and stops
        // sending its agent on at the last index, so animals that start at z 30 to 36 walk toward
        // the spawn and end at z 5.
        foreach (var z in new[] { 24f, 14f, 5f })
            path.waypoints.Add(Obj("Waypoint", V(0, 1, z), path.transform).transform);
        var smoke = Smoke();
        // Level2 animals follow the path at agent speed 1.5 and get Fire as weaponTag, the tag of
        // the Village's pellet.
        var animals = new[]
        {
            Animal("Cow", V(-2, 1, 30), smoke, "Fire", path),
            Animal("Pig", V(0, 1, 33), smoke, "Fire", path),
            Animal("Sheep", V(2, 1, 36), smoke, "Fire", path),
        };
        var boosts = new[] { Boost("SpeedBoost1", V(3, 0.5f, -3)), Boost("SpeedBoost2", V(-3, 0.5f, -3)) };

        // Level2Logic's gameManager is the Add result, set once Level2GameManager, which itself
        // takes logic, exists.
        logic.gameManager = Obj("Level2GameManager").Add<Level2GameManager>(new
        {
            mainText,
            timerText = timer,
            counterText = counter,
            speedTimerText = speedText,
            scenesManager = scenes,
            logic,
            mainMenuButton = mainMenu,
            newGameButton = newGame,
            animals,
            speedBoosts = boosts,
            controlPanel = panel,
        });
    }

    static void Credits()
    {
        var canvas = Obj("Credits").Add<Canvas>().transform;
        Text("CreditsText", canvas, "The village is safe. Thanks for playing!");
        var scenes = Obj("ScenesManager").Add<ScenesManager>();
        Button("MainMenu", canvas, scenes.LoadMainMenu);
        Obj("DestroyPlayer").Add<DestroyPlayer>();
    }

    // The player, built in Level1 only; its SaveMe carries it on through the later scenes.
    static GameObject Rig(Camera cam)
    {
        var player = Obj("Player", V(0, 0.5f, 0), tag: "Player");
        player.Add<AudioSource>();
        player.Add<CharacterController>(new { height = 1f });
        player.Add<PlayerMotor>();
        player.Add<PlayerLook>(new { cam });
        player.Add<InputManager>();
        Obj("Model", parent: player.transform).Add<Animator>();
        // Obj's fourth argument is the tag, so CameraRig is both name and tag, and Level1 finds it
        // by that tag; the three holders below are its children and move with it.
        var eye = Obj("CameraRig", V(0, 0.6f, 0), player.transform, "CameraRig");
        Obj("Gun Container", V(0.4f, -0.3f, 0.5f), eye.transform, "Gun Container");
        Obj("BasketHolder", V(-0.4f, -0.3f, 0.5f), eye.transform, "BasketHolder");
        Obj("BoostHolder", V(0, -0.3f, 0.5f), eye.transform, "BoostHolder");
        Obj("AnimalContainer", V(0, 0.3f, 0.8f), player.transform, "AnimalContainer").Add<AudioSource>();
        // The mask 1 << 6 = 64 lets only InteractableLayer through; audioSource is a second
        // AudioSource on the rig, apart from the one on the player.
        player.Add<PlayerInteract>(new { mask = (LayerMask)(1 << InteractableLayer), clip = new AudioClip { name = "click" }, audioSource = eye.Add<AudioSource>() });
        player.Add<PlayerUI>();
        player.Add<Inventory>();
        player.Add<SaveMe>();

        // The canvas is tagged inventory and sits 0.5 below and 0.5 ahead of the player;
        // GameManager's inventoryCanvas is this Canvas, found through the InventoryUIManager on
        // the same object.
        var bag = Obj("InventoryCanvas", V(0, -0.5f, 0.5f), player.transform, "inventory");
        bag.Add<Canvas>();
        var empty = new Sprite { name = "emptySlot" };
        var faded = new Color(1, 1, 1, 0.5f);
        var slots = new List<InventoryUIManager.Slot>();
        var items = new List<GameObject>();
        // Three slots sit at x -1, 0 and 1, from i - 1. Slot i pairs a faded emptySlot icon with
        // placeholder item EmptyItem i + 1, and items keeps the same order.
        for (int i = 0; i < 3; i++)
        {
            items.Add(Obj("EmptyItem" + (i + 1), parent: bag.transform));
            var icon = Obj("Slot" + (i + 1), V(i - 1, 0, 0), bag.transform).Add<Image>(new { sprite = empty, color = faded });
            slots.Add(new InventoryUIManager.Slot { icon = icon, item = items[i] });
        }
        var outline = Obj("Outline", V(-1, 0, 0), bag.transform).Add<Image>(new { sprite = new Sprite { name = "outline" } });
        // defaultGameObjects is the same list whose items the slots hold, and defaultSprite and
        // defaultColor are the same empty sprite and half-alpha white the icons start with.
        bag.Add<InventoryUIManager>(new { inventoryImages = slots, selectedOutline = outline, defaultSprite = empty, defaultGameObjects = items, defaultColor = faded });
        return player;
    }

    // The pause panel, saved inactive: three volume sliders and the Restart, Menu and Quit buttons.
    static GameObject Panel(Transform hud, ScenesManager scenes, UnityAction restart)
    {
        var panel = Obj("ControlPanel", parent: hud);
        // sound is declared before Volume so the listeners can capture the variable; it holds the
        // SoundControl only once the three sliders are built and SoundControl added.
        SoundControl sound = null;
        Slider Volume(string name)
        {
            var slider = Obj(name, parent: panel.transform).Add<Slider>();
            // The value is set to 1 before the listener is added; in the other order, the change
            // from 0 to 1 would call ChangeVolume on a sound that is still null.
            slider.value = 1;
            slider.onValueChanged.AddListener(value => sound.ChangeVolume());
            return slider;
        }
        sound = panel.Add<SoundControl>(new { mainVolumeSlider = Volume("MainVolume"), effectsVolumeSlider = Volume("EffectsVolume"), musicVolumeSlider = Volume("MusicVolume") });
        Button("Restart", panel.transform, restart);
        Button("Menu", panel.transform, scenes.LoadMainMenu);
        Button("Quit", panel.transform, scenes.QuitGame);
        // The panel is deactivated only after its children are built. While inactive, Play's
        // clicks and slider moves and Show all skip its buttons and sliders, since they check
        // activeInHierarchy.
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Animals give Item a range of 3, above its default of 2, and their radius-1 trigger sphere as
    /// animalCollider.
    /// </summary>
    static GameObject Animal(string name, Vector3 position, GameObject smoke, string weaponTag, Path path = null)
    {
        var animal = Obj(name, position, tag: "Animal", layer: AnimalLayer);
        var body = animal.Add<Rigidbody>();
        var sense = animal.Add<SphereCollider>(new { radius = 1f, isTrigger = true });
        animal.Add<NavMeshAgent>(new { speed = path == null ? 3.5f : 1.5f });
        animal.Add<Animator>();
        var pickup = Item(name + "Icon", animal, new { animalCollider = sense }, 3);
        if (path == null)
        {
            animal.Add<Runaway>();
            animal.Add<AnimalPickupController>(pickup);
        }
        else
        {
            animal.Add<AnimalMove>(new { path });
            animal.Add<AnimalPickup>(pickup);
        }
        animal.Add<OnTriggerPoof>(new { smokePrefab = smoke, animal, clip = new AudioClip { name = "poof" }, weaponTag });
        return animal;
    }

    static GameObject Boost(string name, Vector3 position)
    {
        var boost = Obj(name, position);
        boost.Add<BoxCollider>();
        boost.Add<SpeedBoost>(Item("speedBoostIcon", boost, new { speedboostPrefab = Obj("BoostModel", parent: boost.transform) }));
        return boost;
    }

    static GameObject Smoke()
    {
        var smoke = Host.Prefab("Smoke");
        smoke.Add<VisualEffect>();
        return smoke;
    }

    // The Inspector values of a PickUpController, with the item's own.
    static (object, object) Item(string icon, GameObject item, object own, float range = 2) =>
        (new { icon = new Sprite { name = icon }, rb = item.Add<Rigidbody>(), pickUpRange = range, dropForwardForce = 6f, dropUpwardForce = 3f }, own);

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>
    /// SetParent with worldPositionStays false makes position local to the parent; with no parent
    /// the object is a root, and position is its world position.
    /// </summary>
    static GameObject Obj(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    static TMP_Text Text(string name, Transform parent, string text = "", string tag = "Untagged")
    {
        var label = Obj(name, parent: parent, tag: tag).Add<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static Button Button(string name, Transform parent, UnityAction onClick = null)
    {
        var button = Obj(name, parent: parent).Add<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Image Shadow(string name, Transform parent) => Obj(name, parent: parent).Add<Image>(new { sprite = new Sprite { name = "shadow" } });

    // Adds a component with the given Inspector values: the fields of an object (or a pair of them) by name, private ones too.
    static T Add<T>(this GameObject go, object values = null) where T : Component
    {
        var component = go.AddComponent<T>();
        // A pair from Item gives two value objects, anything else gives one; a null values gives
        // one null part, which yields no properties and so sets nothing.
        foreach (var part in values is ValueTuple<object, object> pair ? new[] { pair.Item1, pair.Item2 } : new[] { values })
            foreach (var property in part?.GetType().GetProperties() ?? Array.Empty<System.Reflection.PropertyInfo>())
                Set(component, property.Name, property.GetValue(part));
        return component;
    }

    static void Set(object target, string field, object value)
    {
        // Set walks from the component's own type up through its base types with DeclaredOnly,
        // since a lookup on the derived type does not return private fields declared in a base
        // class. The first type that declares the name wins.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (info == null) continue;
            info.SetValue(target, value);
            return;
        }
        // No type declares the name, so a misspelt value property fails the scene's build instead
        // of being dropped.
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
