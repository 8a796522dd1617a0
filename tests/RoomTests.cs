/*
 * Tests for the room scripts. Each test starts from Dungeon.Start, builds objects or attaches the
 * script under test to the scene's rooms, and moves time forward with Engine.Step or Game.Do
 * commands. It then checks positions, active flags and which named clones exist. Clone lookups
 * depend on Unity naming instantiated copies with a "(Clone)" suffix, and the Stalfo, All, Equip
 * and ThrowHookUp helpers come in through the static usings.
 */
using Script;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PlayerTests;
using static WeaponTests;

/// <summary>The rooms' own scripts: their contents, doors, puzzles and rupees.</summary>
public class RoomTests
{
    /// <summary>
    /// This is a property, so every read fetches Dungeon.Rooms[0] at that moment rather than a
    /// value captured once.
    /// </summary>
    static Transform Room0 => Dungeon.Rooms[0];

    [Fact]
    public void GenerateCollectableScattersRupeesInsideEachRoom()
    {
        Dungeon.Start();
        var scatter = Dungeon.Make("Rupees", null, 0, 0).AddComponent<GenerateCollectable>();
        (scatter.rupeePrefab, scatter.numOfRupeeInEachRoom) = ((GameObject)Resources.Load("myPrefab/rupee"), 3);
        // Rooms are placed four to a row, 16 apart in x starting at 100 and 11 apart in y; for
        // example, i = 5 gives (116, 11). They are filled before the first Engine.Step so the
        // scatter runs over these empty rooms.
        for (int i = 0; i < GenerateCollectable.numOfRooms; i++) scatter.Rooms[i] = Dungeon.Make("Room", null, 100 + 16 * (i % 4), 11 * (i / 4)).gameObject;
        Engine.Step();
        foreach (var room in scatter.Rooms)
        {
            // Each room began with no children, so a count of exactly three means one child per
            // rupee.
            Assert.Equal(3, room.transform.childCount);
            for (int j = 0; j < 3; j++)
            {
                var p = room.transform.GetChild(j).localPosition;
                // Every rupee's local position must be a whole number, with x from 2 to 13 and y
                // from 2 to 8.
                Assert.True(p.x >= 2 && p.x <= 13 && p.y >= 2 && p.y <= 8 && p.x == (int)p.x && p.y == (int)p.y);
            }
        }
    }

    [Fact]
    public void RoomContentsAndItsTextShowOnlyWhileTheCameraIsThere()
    {
        Dungeon.Start();
        var text = Dungeon.Make("Text", null, 0, 0);
        Dungeon.Make("LaoTou", null, 16, 0).AddComponent<LaoTouTextController>().laotouText = text;
        var thing = Dungeon.Make("Thing", Dungeon.Rooms[1], 5, 5);
        Engine.Step();
        Assert.True(Room0.Find("Stalfo").gameObject.activeSelf);
        // The camera starts in Room0, so the text and the object made in Dungeon.Rooms[1] begin
        // hidden.
        Assert.False(text.activeSelf || thing.activeSelf);
        // This moves the camera into the next room, which turns off Room0's Stalfo and key but
        // leaves its wall tiles on, and turns on that room's contents and the LaoTou text.
        Camera.main.transform.position = new Vector3(23.5f, 6.7f, -10);
        Engine.Step();
        Assert.False(Room0.Find("Stalfo").gameObject.activeSelf || Room0.Find("key(Clone)").gameObject.activeSelf);
        Assert.True(Room0.Find("Tile_WALL").gameObject.activeSelf && thing.activeSelf && text.activeSelf);
    }

    [Fact]
    public void Room1_0KeyShowsOnceItsEnemiesAreGone()
    {
        Dungeon.Start();
        Room0.gameObject.AddComponent<Room1_0_Controller>().key = Room0.Find("key(Clone)").gameObject;
        Dungeon.Enemy<KeeseController>("Keese", Dungeon.Make("Enemies", Room0, 0, 0).transform, 4, 4);
        // Health is set before the X attack, which has to remove the Keese before the key is
        // shown.
        Pmc.health = 5;
        Engine.Step();
        Assert.False(Room0.Find("key(Clone)").gameObject.activeSelf);
        Game.Do("X");
        Game.Do("wait 2");
        Assert.True(Room0.Find("key(Clone)").gameObject.activeSelf);
    }

    [Fact]
    public void InRoomEnemyShutsTheDoorUntilTheKeeseAreGone()
    {
        Dungeon.Start();
        var room = Dungeon.Room("Keese room", 32, 0, "Tile_RDOR Variant");
        room.gameObject.AddComponent<InRoomEnemy>().openDoor = room.Find("Tile_RDOR Variant(Clone)").gameObject;
        var keese = Dungeon.Enemy<KeeseController>("Keese", room, 7, 4);
        // The door tile stays in place while the player is still outside the room.
        Game.Do("wait 2");
        Assert.NotNull(room.Find("Tile_RDOR Variant(Clone)"));
        Dungeon.Player.transform.position = new Vector3(39, 5);
        Camera.main.transform.position = new Vector3(39.5f, 6.7f, -10);
        Game.Do("wait 1");
        // Once the player and camera are inside, the door is swapped for a Tile_NONE 1 clone at
        // (46, 5).
        Assert.Equal(new Vector3(46, 5), room.Find("Tile_NONE 1(Clone)").position);
        Assert.Null(room.Find("Tile_RDOR Variant(Clone)"));
        Pmc.health = 5;
        Game.Do("X");
        Game.Do("wait 30");
        // Unity's overloaded == treats a destroyed object as null.
        Assert.True(keese == null);
        Assert.Equal(new Vector3(46, 5), room.Find("Tile_RDOR Variant(Clone)").position);
        Assert.Null(room.Find("Tile_NONE 1(Clone)"));
    }

    [Fact]
    public void PushableBoxSlidesOnceAfterALongEnoughPush()
    {
        Dungeon.Start();
        Stalfo(12, 2);
        var box = Dungeon.Prefab("Tile_WALL1", Room0, 6, 5).transform;
        // A push of 40, a short turn away and then 50 more does not move the box, so breaking the
        // push resets its progress.
        Game.Do("Right 40");
        Game.Do("Left 5");
        Game.Do("Right 50");
        Assert.Equal(new Vector3(6, 5), box.position);
        // One unbroken push of 70 slides the box one unit and leaves a Tile_NONE at its old spot.
        Game.Do("Right 70");
        Assert.Equal(new Vector3(7, 5), box.position);
        Assert.Equal(new Vector3(6, 5), Room0.Find("Tile_NONE(Clone)").position);
        // Pushing further does not move the box again.
        Game.Do("Right 100");
        Assert.Equal(new Vector3(7, 5), box.position);
    }

    [Fact]
    public void Room1_3OpensItsDoorForAPushOnceTheGelsAreGoneAndResets()
    {
        Dungeon.Start();
        Stalfo(12, 2);
        var puzzle = Room0.gameObject.AddComponent<Room_1_3_Controller>();
        puzzle.movableTile = Dungeon.Prefab("Tile_WALL1", Room0, 6, 5);
        puzzle.closedDoor = Dungeon.Prefab("Tile_NONE 1", Room0, 1, 5);
        var gel = Dungeon.Enemy<GelController>("Gel", Room0, 12, 8);
        (gel.patrolTime, gel.sleepTime) = (0.01f, 1000);
        // While the Gel is alive, even a push of 100 leaves the tile where it is.
        Game.Do("Right 100");
        Assert.Equal(new Vector3(6, 5), puzzle.movableTile.transform.position);
        Object.Destroy(gel.gameObject);
        // With the Gel gone, a push of 60 moves the tile, adds an LDOR door and destroys
        // closedDoor.
        Game.Do("Right 60");
        Assert.Equal(new Vector3(7, 5), puzzle.movableTile.transform.position);
        Assert.NotNull(Room0.Find("Tile_LDOR Variant(Clone)"));
        Assert.True(puzzle.closedDoor == null);
        // Moving the player out of the room resets the puzzle: the tile goes back to (6, 5), a new
        // closedDoor appears at local (1, 5) and the LDOR door is removed.
        Dungeon.Player.transform.position = new Vector3(4, 20);
        Game.Do("wait 2");
        Assert.Equal(new Vector3(6, 5), puzzle.movableTile.transform.position);
        Assert.Equal(new Vector3(1, 5), puzzle.closedDoor.transform.localPosition);
        Assert.Null(Room0.Find("Tile_LDOR Variant(Clone)"));
        Dungeon.Player.transform.position = new Vector3(4, 5);
        // From (4, 5), a push of 115 solves the reset puzzle again.
        Game.Do("Right 115");
        Assert.NotNull(Room0.Find("Tile_LDOR Variant(Clone)"));
    }

    [Fact]
    public void ResetMovableTilePutsAFreshBlockBackAfterThePlayerLeaves()
    {
        Dungeon.Start();
        Stalfo(12, 2);
        var reset = Room0.gameObject.AddComponent<ResetMovableTile>();
        reset.movableTile = Dungeon.Prefab("Tile_WALL1", Room0, 6, 5);
        // The original reference is kept because the reset replaces movableTile with a new object.
        var moved = reset.movableTile;
        Game.Do("Right 115");
        Assert.Equal(new Vector3(7, 5), moved.transform.position);
        Dungeon.Player.transform.position = new Vector3(4, 20);
        Game.Do("wait 2");
        // The moved block is destroyed, and a fresh one at (6, 5) reports that it has not moved.
        Assert.True(moved == null);
        Assert.Equal(new Vector3(6, 5), reset.movableTile.transform.position);
        Assert.False(reset.movableTile.GetComponent<PushableBox>().Moved());
    }

    [Fact]
    public void ExtraRoomBridgeAppearsOnceTheTileIsHookedAndTheEnemiesAreGone()
    {
        Dungeon.Start();
        var extra = Dungeon.Make("Extra", null, 0, 0).AddComponent<ExtraRoomController>();
        extra.moveableTile = Dungeon.Tile("Tile_Block", Room0, 4, 8, false, "MoveableTile");
        extra.moveableTile.AddComponent<HookMoveTile>();
        extra.enemys = Dungeon.Make("Enemies", Room0, 0, 0);
        var keese = Dungeon.Enemy<KeeseController>("Keese", extra.enemys.transform, 12, 8);
        extra.initialTile = Dungeon.Tile("Tile_WALL", Room0, 7, 1);
        Equip(PlayerMovementController.SecondWeapon.Hook);
        // The hook is thrown upward from (4, 5) toward the tile at (4, 8).
        ThrowHookUp();
        Assert.True(extra.moveableTile.GetComponent<HookMoveTile>().moved);
        // No bridge appears while an enemy under extra.enemys is still alive.
        Assert.Null(GameObject.Find("bridge(Clone)"));
        Object.Destroy(keese.gameObject);
        Game.Do("wait 3");
        Assert.Equal(new Vector3(7, 2), GameObject.Find("bridge(Clone)").transform.localPosition);
        // All counts only active objects, so exactly one bridge was made.
        Assert.Single(All("bridge(Clone)"));
        Assert.True(extra.initialTile == null);
    }

    [Fact]
    public void OutRoomDestroyRemovesWhatLeavesTheCamerasRoom()
    {
        Dungeon.Start();
        // The y of 7.9 still counts as inside the room, while an x of 13.1 is already outside it.
        var inside = Dungeon.Make("Inside", null, 12.9f, 7.9f).AddComponent<OutRoomDestroy>();
        var outside = Dungeon.Make("Outside", null, 13.1f, 5).AddComponent<OutRoomDestroy>();
        Game.Do("wait 2");
        // A destroyed component converts to false, so this checks that only the outside object was
        // removed.
        Assert.True(inside && !outside);
    }
}
