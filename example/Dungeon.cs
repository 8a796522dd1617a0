using System.Collections.Generic;
using Script;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part for a small dungeon: builds in code what the editor's scenes would hold, each time
/// SceneManager loads one. Scene 0: camera, player, hook and rope, HUD and two rooms side by side;
/// scene 1: game over. Rooms are 16 x 11 units from their lower left corner, walls on the ring 1..14 x 1..9.
/// </summary>
public static class Dungeon
{
    public const int PlayerLayer = 3, BoomerangLayer = 8, HookLayer = 9;
    public static GameObject Player;
    public static Transform[] Rooms;
    public static Text[] Hud;

    static readonly Dictionary<string, Vector2> doorSpots = new Dictionary<string, Vector2>
    {
        { "RD", new Vector2(14, 5) }, { "LD", new Vector2(1, 5) }, { "UL", new Vector2(7, 9) },
        { "UR", new Vector2(8, 9) }, { "DL", new Vector2(7, 1) }, { "DR", new Vector2(8, 1) },
    };

    /// <summary>Starts the game on an empty engine: loads scene 0, runs the frame that builds it and its first frame.</summary>
    public static void Start()
    {
        Engine.Reset();
        Random.InitState(1);
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 0) BuildDungeon();
            else Make("Game Over", null, 0, 0).AddComponent<Respawn>();
        };
        SceneManager.LoadScene(0);
        Engine.Step();
        Engine.Step();
    }

    static void BuildDungeon()
    {
        var camera = Make("Main Camera", null, 7.5f, 6.7f, "MainCamera");
        camera.transform.position = new Vector3(7.5f, 6.7f, -10);
        camera.AddComponent<Camera>();
        var cameraController = camera.AddComponent<CameraController>();
        var inventory = Make("Inventory", null, 0, 0).AddComponent<Inventory>();

        Player = Make("Player", null, 4, 5, "Player");
        Player.layer = PlayerLayer;
        Player.AddComponent<Rigidbody2D>();
        Player.AddComponent<BoxCollider2D>();
        Player.AddComponent<SpriteRenderer>();
        Player.AddComponent<Animator>();
        var pmc = Player.AddComponent<PlayerMovementController>();
        pmc.inventory = inventory;
        pmc.cameraController = cameraController;
        Player.AddComponent<SpecialSkills>();
        inventory.playerMovementController = pmc;
        cameraController.player = Player;
        // The sword hitboxes, ordered like PlayerMovementController.Direction.
        foreach (var (name, x, y) in new[] { ("Down", 0, -1), ("Up", 0, 1), ("Left", -1, 0), ("Right", 1, 0) })
        {
            var hitbox = Tile(name, Player.transform, x, y, true);
            hitbox.layer = PlayerLayer;
            hitbox.GetComponent<Collider2D>().enabled = false;
            hitbox.AddComponent<SwordAttack>();
        }

        var hook = Make("Hook", null, 0, 0);
        hook.layer = HookLayer;
        hook.AddComponent<BoxCollider2D>().isTrigger = true;
        hook.AddComponent<Rigidbody2D>().isKinematic = true;
        hook.AddComponent<HookController>();
        var rope = Make("Rope", null, 0, 0);
        rope.AddComponent<LineRenderer>();
        rope.AddComponent<RopeController>();
        Physics2D.IgnoreLayerCollision(PlayerLayer, BoomerangLayer);
        Physics2D.IgnoreLayerCollision(PlayerLayer, HookLayer);

        var hud = Make("HUD", null, 0, 0);
        Hud = new Text[5];
        string[] labels = { "Rupees", "Keys", "Bombs", "Hearts", "Weapon" };
        for (int i = 0; i < 5; i++) Hud[i] = Make(labels[i], hud.transform, 0, 0).AddComponent<Text>();
        var display = hud.AddComponent<TextDisplayer>();
        display.player = Player;
        (display.rupee_text, display.key_text, display.bomb_text, display.heart_text, display.secondary_weapon_text) = (Hud[0], Hud[1], Hud[2], Hud[3], Hud[4]);

        Rooms = new[] { Room("Room 0", 0, 0, "Tile_RDRL"), Room("Room 1", 16, 0, "Tile_LDOR Variant") };
        Prefab("rupee", Rooms[0], 4, 3);
        Prefab("key", Rooms[0], 6, 3);
        Enemy<EnemyController>("Stalfo", Rooms[0], 10, 6);
    }

    public static GameObject Make(string name, Transform parent, float x, float y, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>A 1 x 1 tile with a box: solid, or a trigger.</summary>
    public static GameObject Tile(string name, Transform parent, float x, float y, bool trigger = false, string tag = "Untagged")
    {
        var go = Make(name, parent, x, y, tag);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }

    public static GameObject Prefab(string name, Transform parent, float x, float y)
    {
        var go = (GameObject)Object.Instantiate(Resources.Load("myPrefab/" + name), parent);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>An enemy tagged and named tag: a box a little smaller than its cell, so that it can walk along a wall
    /// without touching it, a body that walls send back, sprite, animator and controller.</summary>
    public static T Enemy<T>(string tag, Transform parent, float x, float y) where T : Enemy, new()
    {
        var go = Tile(tag, parent, x, y, false, tag);
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>();
        var enemy = go.AddComponent<T>();
        enemy.stepLength = 1;
        enemy.timeInSeconds = 0.5f;
        return enemy;
    }

    /// <summary>A room with its Room component, walls, and the doors named (open ones from their prefabs).</summary>
    public static Transform Room(string name, float x, float y, params string[] doors)
    {
        var room = Make(name, null, x, y).transform;
        room.gameObject.AddComponent<Room>();
        var taken = new List<Vector2>();
        foreach (var door in doors)
        {
            var at = doorSpots[door.Substring(5, 2)];
            taken.Add(at);
            if (Resources.Load("myPrefab/" + door) != null) Prefab(door, room, at.x, at.y);
            else Tile(door, room, at.x, at.y, !door.EndsWith("L"));
        }
        for (int i = 1; i <= 14; i++)
            for (int j = 1; j <= 9; j++)
                if ((i == 1 || i == 14 || j == 1 || j == 9) && !taken.Contains(new Vector2(i, j))) Tile("Tile_WALL", room, i, j);
        return room;
    }
}
