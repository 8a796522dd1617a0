/*
 * Drives the dungeon through Game.Do key lines and waits, starting each test from Dungeon.Start,
 * and checks the player's position through At, the main camera's position, the key count and which
 * door tiles a room holds. Pmc and At come from PlayerTests, and WeaponTests.Stalfo places a
 * Stalfo before the moves.
 */
using UnityEngine;
using Xunit;
using static PlayerTests;

/// <summary>Doors, room changes, the bow room and the extra room, from the player's keys.</summary>
public class DoorTests
{
    static Vector3 CameraAt => Camera.main.transform.position;

    [Fact]
    public void LockedDoorsOpenForAKey()
    {
        Dungeon.Start();
        WeaponTests.Stalfo(12, 8);
        var top = Dungeon.Room("Top", 32, 0, "Tile_ULDL", "Tile_URDL");
        Dungeon.Player.transform.position = new Vector3(39.5f, 7);
        Pmc.key = 1;
        // Walking up from (39.5, 7) into the top room's two locked door tiles spends the single
        // key and puts the open Variant tiles in their places.
        Game.Do("Up 30");
        Assert.Equal(0, Pmc.key);
        Assert.NotNull(top.Find("Tile_ULDR Variant(Clone)"));
        Assert.NotNull(top.Find("Tile_URDR Variant(Clone)"));
        Dungeon.Player.transform.position = new Vector3(4, 5);
        Game.Do("Right 140");
        // Without a key the player stops at x 13 against the locked door tile, which stays.
        Assert.Equal(13, At.x, 3);
        Assert.NotNull(Dungeon.Rooms[0].Find("Tile_RDRL"));
        Pmc.key = 1;
        Game.Do("Left 5");
        Game.Do("Right 10");
        Assert.Equal(0, Pmc.key);
        Assert.Null(Dungeon.Rooms[0].Find("Tile_RDRL"));
        // With a key the locked tile is removed and an open door clone stands at (14, 5), one unit
        // past where the player stopped.
        Assert.Equal(new Vector3(14, 5), Dungeon.Rooms[0].Find("Tile_RDOR Variant(Clone)").localPosition);
    }

    [Fact]
    public void OpenDoorsSlideTheCameraOneRoomWithThePlayerHidden()
    {
        Dungeon.Start();
        WeaponTests.Stalfo(12, 8);
        var next = Dungeon.Enemy<Script.EnemyController>("Stalfo", Dungeon.Rooms[1], 8, 7);
        Pmc.key = 1;
        Game.Do("Right 170");
        Assert.False(Dungeon.Player.activeSelf);
        Assert.InRange(At.x, 17, 17.2f);
        // Key 4 does nothing during the slide, which runs 16 units over timeInSeconds (2 s).
        var x = CameraAt.x;
        Game.Do("4");
        // One frame of slide is 16 units over 120 frames, about 0.133 units, so the frame spent on
        // the key still moves the camera.
        Assert.Equal(16f / 120, CameraAt.x - x, 4);
        Game.Do("wait 120");
        // 23.5 is the starting camera x of 7.5 plus the 16-unit slide.
        Assert.Equal(new Vector3(23.5f, 6.7f, -10), CameraAt);
        Assert.True(Dungeon.Player.activeSelf && next.gameObject.activeSelf);
        Assert.False(GameObject.Find("Stalfo") != next.gameObject);
        Game.Do("Left 20");
        Assert.InRange(At.x, 13.8f, 14);
        Game.Do("wait 121");
        Assert.Equal(new Vector3(7.5f, 6.7f, -10), CameraAt);
        Game.Do("Left 15");
        Dungeon.Room("Up and down", 32, 0, "Tile_ULDR Variant", "Tile_DLDR");
        Dungeon.Player.transform.position = new Vector3(39, 5);
        Game.Do("Up 80");
        Assert.InRange(At.y, 11, 11.2f);
        Game.Do("wait 121");
        // A vertical slide is 11 units: 6.7 + 11 = 17.7.
        Assert.Equal(new Vector3(7.5f, 17.7f, -10), CameraAt);
        Game.Do("Down 200");
        Game.Do("wait 121");
        Assert.Equal(new Vector3(7.5f, 6.7f, -10), CameraAt);
        Assert.InRange(At.y, -1.2f, -1);
    }

    [Fact]
    public void BowRoomTakesCameraAndPlayerInAndOnlyAnUpwardMoveOut()
    {
        Dungeon.Start();
        WeaponTests.Stalfo(12, 8);
        Dungeon.Tile("Leave", null, 6, 5, true, "LeaveBowRoom");
        Dungeon.Tile("Enter", null, 4, 7, true, "BowRoom");
        Dungeon.Tile("Leave", null, -4, 17, true, "LeaveBowRoom");
        Game.Do("Right 20");
        // The Leave tile at (6, 5) stops a sideways walk at x 5 instead of taking the player out.
        Assert.InRange(At.x, 5, 5.3f);
        Game.Do("Left 20");
        Game.Do("Up 20");
        // Entering the tile at (4, 7) from below moves the camera to (0, 12.2) and the player to x
        // -4, just under the second Leave tile at (-4, 17).
        Assert.Equal((new Vector3(0, 12.2f, -10), -4f), (CameraAt, At.x));
        Assert.InRange(At.y, 15, 15.5f);
        Game.Do("Up 20");
        Assert.Equal((new Vector3(23.5f, 61.7f, -10), 22f), (CameraAt, At.x));
        Assert.InRange(At.y, 58, 59);
    }

    [Fact]
    public void KeyFourGoesToTheExtraRoomAndBack()
    {
        Dungeon.Start();
        Game.Do("4");
        Assert.Equal((new Vector3(-2.5f, -7.3f, -10), new Vector3(-8, -9)), (CameraAt, At));
        Game.Do("4");
        Assert.Equal((new Vector3(7.5f, 6.7f, -10), new Vector3(4, 5)), (CameraAt, At));
    }
}
