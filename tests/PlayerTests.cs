/*
 * Resets the dungeon with Dungeon.Start, then drives the player with Game.Do lines and checks its
 * position, state, counts, weapons and HUD text. Pmc and At are the player's movement controller
 * and world position, and the other test classes share them through using static.
 */
using Script;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The player's own jobs, through its keys in the example's scene.</summary>
public class PlayerTests
{
    internal static PlayerMovementController Pmc => Dungeon.Player.GetComponent<PlayerMovementController>();
    internal static Vector3 At => Dungeon.Player.transform.position;

    [Fact]
    public void WalksOnTheHalfGridUntilAWall()
    {
        Dungeon.Start();
        Game.Do("Right 10");
        // The first frame's physics runs before the input is read: 9 frames at moveSpeed 4.
        Assert.Equal(4 + 9 * 4 / 60f, At.x, 3);
        Assert.Equal(PlayerMovementController.Direction.Right, Pmc.state);
        // Game.Do answers a line it does not know with this text.
        Assert.Equal("unknown line: Jump", Game.Do("Jump"));
        Game.Do("Up 1");
        // One frame up from x 4.6 snaps the player onto the half grid at 4.5.
        Assert.Equal(new Vector3(4.5f, 5), At);
        Game.Do("Up 60");
        Assert.Equal(PlayerMovementController.Direction.Up, Pmc.state);
        // The climb stops at y 8 against the wall above.
        Assert.Equal(new Vector3(4.5f, 8), At);
    }

    [Fact]
    public void HudShowsTheCountsAndSpaceCyclesOwnedWeapons()
    {
        Dungeon.Start();
        Pmc.rupee = 3;
        Pmc.health = 5;
        Pmc.hasSecondWeapon[0] = true;
        Pmc.secondWeapon = PlayerMovementController.SecondWeapon.Bow;
        Pmc.secondaryWeaponNum = 1;
        Game.Do("Space");
        // Health counts in halves, so 5 shows as 2.5 hearts; with Bow as the only owned weapon,
        // Space keeps it selected.
        Assert.Equal("scene 0 | Rupees: 3 | Keys: 0 | Bombs: 0 | Hearts: 2.5 | Secondary Weapon: Bow | player (4.00, 5.00, 0.00)", Game.Status());
        Pmc.hasSecondWeapon[3] = true;
        Pmc.secondaryWeaponNum = 2;
        Game.Do("Space");
        // Once the Hook is owned too, Space moves to it, and the next Space goes back to Bow.
        Assert.Equal("Secondary Weapon: Hook (Press SPACE to change)", Dungeon.Hud[4].text);
        Game.Do("Space");
        Assert.Equal(PlayerMovementController.SecondWeapon.Bow, Pmc.secondWeapon);
    }

    [Fact]
    public void PickupsAddToTheCountsAndGiveWeapons()
    {
        Dungeon.Start();
        WeaponTests.Stalfo(12, 8);
        Pmc.health = 5;
        string[] row = { "Rupee", "Health", "BigHealth", "Key", "Boomarang", "Bow", "Bomb" };
        for (int i = 0; i < row.Length; i++) Dungeon.Tile(row[i], Dungeon.Rooms[0], 5 + i, 5, true, row[i]);
        Game.Do("Right 20");
        // Right 20 from x 4 crosses the Rupee and Health tiles at x 5 and 6.
        Assert.Equal((1, 6), (Pmc.rupee, Pmc.health));
        Game.Do("Right 80");
        // BigHealth raises the maximum to 10 and fills health to it, and the Bomb pickup gives 4.
        Assert.Equal((10, 10, 1, 4), (Pmc.inventory.maxHealth, Pmc.health, Pmc.key, Pmc.bomb));
        Assert.Equal(PlayerMovementController.SecondWeapon.Boomarang, Pmc.secondWeapon);
        Assert.Equal(new[] { true, true, true, false }, Pmc.hasSecondWeapon);
        Dungeon.Tile("Bomb", Dungeon.Rooms[0], 9, 5, true, "Bomb");
        Dungeon.Tile("Hook", Dungeon.Rooms[0], 8, 5, true, "Hook");
        Game.Do("Left 40");
        // A second Bomb pickup adds 4 more, 8 in all, and the Hook fills the fourth weapon slot.
        Assert.Equal((8, 4, true), (Pmc.bomb, Pmc.secondaryWeaponNum, Pmc.hasSecondWeapon[3]));
    }

    [Fact]
    public void EnemiesAndTrapsHurt()
    {
        Dungeon.Start();
        WeaponTests.Stalfo(6, 5);
        Game.Do("Right 20");
        // The Stalfo's touch leaves the player at 5 health and turns the sprite red.
        Assert.Equal(5, Pmc.health);
        Assert.Equal(Color.red, Dungeon.Player.GetComponent<SpriteRenderer>().color);
        Game.Do("wait 30");
        // One unit back, over pushBackTime (0.3 s) counted in frames, from where it touched at 5.1.
        Assert.InRange(At.x, 4f, 4.2f);
        Assert.Equal(Color.white, Dungeon.Player.GetComponent<SpriteRenderer>().color);
        Dungeon.Tile("Trap", Dungeon.Rooms[0], 4, 7, false, "Trap");
        Game.Do("Up 20");
        // The trap costs 2 health.
        Assert.Equal(3, Pmc.health);
        // Touching the trap again within invincibleTime (0.6 s) does no harm; after it, it does.
        Game.Do("Down 5");
        Game.Do("Up 10");
        Assert.Equal(3, Pmc.health);
        Game.Do("Down 20");
        Game.Do("Up 30");
        Assert.Equal(1, Pmc.health);
    }

    [Fact]
    public void DeathLoadsGameOverAndSpaceStartsAgain()
    {
        Dungeon.Start();
        WeaponTests.Stalfo(6, 5);
        Pmc.health = 1;
        // Game.Do returns the status line, which here is just the game-over scene.
        Assert.Equal("scene 1", Game.Do("Right 20"));
        Assert.Equal("scene 0", Game.Do("Space").Substring(0, 7));
        Game.Do("wait 1");
        // The new game starts from scratch: health 6, no rupees, and the player at the start (4,
        // 5).
        Assert.Equal((6, 0), (Pmc.health, Pmc.rupee));
        Assert.Equal(new Vector3(4, 5), At);
    }

    [Fact]
    public void GodModeGivesEverythingThenGivesBackWhatWasStored()
    {
        Dungeon.Start();
        WeaponTests.Stalfo(6, 5);
        Pmc.rupee = 2;
        Pmc.health = 4;
        Game.Do("1");
        Assert.Equal((99, 99, 99, 6), (Pmc.rupee, Pmc.key, Pmc.bomb, Pmc.health));
        Assert.Equal(new[] { true, true, true, true }, Pmc.hasSecondWeapon);
        Assert.Equal(PlayerMovementController.SecondWeapon.Bomb, Pmc.secondWeapon);
        Dungeon.Tile("Rupee", Dungeon.Rooms[0], 4, 6, true, "Rupee");
        Game.Do("Right 20");
        Game.Do("Up 20");
        // In god mode the pickup leaves the rupees at 99 and the health at 6.
        Assert.Equal((99, 6), (Pmc.rupee, Pmc.health));
        Game.Do("1");
        // The second 1 puts back the stored 2 rupees and 4 health, and everything else returns to
        // nothing.
        Assert.Equal((2, 0, 0, 4), (Pmc.rupee, Pmc.key, Pmc.bomb, Pmc.health));
        Assert.Equal(new[] { false, false, false, false }, Pmc.hasSecondWeapon);
        Assert.Equal(PlayerMovementController.SecondWeapon.None, Pmc.secondWeapon);
    }
}
