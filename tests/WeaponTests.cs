/*
 * Tests for the sword and the secondary weapons. The player is driven with Game.Do commands: X for
 * the sword, Z for the secondary weapon, and directions with counts. Each test then checks spawned
 * clones, enemy health and the player's state. The static helpers place the scene's Stalfo, pick a
 * weapon and run a whole hook throw, both here and for RoomTests.
 */
using System.Collections.Generic;
using Script;
using UnityEngine;
using Xunit;
using static PlayerTests;

/// <summary>The sword and the secondary weapons, through the player's keys.</summary>
public class WeaponTests
{
    /// <summary>The scene's Stalfo, moved to a room spot and held still (frozen) unless told otherwise.</summary>
    internal static EnemyController Stalfo(float x, float y, bool frozen = true)
    {
        // GameObject.Find returns one active object with this name, and localPosition places it
        // relative to its parent room.
        var stalfo = GameObject.Find("Stalfo").GetComponent<EnemyController>();
        stalfo.transform.localPosition = new Vector3(x, y);
        if (frozen) stalfo.FreezeEnemy(100);
        return stalfo;
    }

    /// <summary>The active objects that bear the name.</summary>
    internal static List<GameObject> All(string name)
    {
        var found = new List<GameObject>();
        // GameObject.Find returns only one match, so each found object gets a "#" appended to hide
        // it from the next search; for example, three explosions end up with "#" before the loop
        // stops.
        for (GameObject go; (go = GameObject.Find(name)) != null; go.name += "#") found.Add(go);
        // The original names are restored so later lookups still find these objects.
        found.ForEach(go => go.name = name);
        return found;
    }

    internal static void Equip(PlayerMovementController.SecondWeapon weapon)
    {
        // The weapon must be both unlocked, by its enum index, and selected before Z will use it.
        Pmc.hasSecondWeapon[(int)weapon] = true;
        Pmc.secondWeapon = weapon;
    }

    [Fact]
    public void FlyingSwordAtFullHealthHitsWhatIsInItsPath()
    {
        Dungeon.Start();
        var stalfo = Stalfo(8, 5);
        Game.Do("Right 1");
        Game.Do("X");
        Game.Do("wait 1");
        var sword = GameObject.Find("FlySword(Clone)").transform;
        // After facing right, only the sword's right-facing child is shown.
        Assert.True(sword.Find("rightS").gameObject.activeSelf);
        Assert.False(sword.Find("upS").gameObject.activeSelf);
        float start = sword.position.x;
        Game.Do("wait 17");
        // The sword holds its position to three decimals during the first wait before it starts
        // flying.
        Assert.Equal(start, sword.position.x, 3);
        Game.Do("wait 60");
        Assert.True(sword.position.x > start + 5);
        Assert.Equal(1, stalfo.health);
        // The hit leaves the Stalfo at health 1 and pushes it from x 8 to x 9.
        Assert.Equal(9, stalfo.transform.position.x, 1);
        Game.Do("wait 250");
        Assert.Null(GameObject.Find("FlySword(Clone)"));
    }

    [Fact]
    public void BowSpendsARupeeAnArrow()
    {
        Dungeon.Start();
        Equip(PlayerMovementController.SecondWeapon.Bow);
        Pmc.rupee = 1;
        var goriya = Dungeon.Enemy<GoriyaController>("Goriya", Dungeon.Rooms[0], 4, 8);
        goriya.patrolTime = 100;
        goriya.FreezeEnemy(100);
        Game.Do("Up 1");
        Game.Do("Z");
        // The single rupee is spent on firing.
        Assert.Equal(0, Pmc.rupee);
        Game.Do("wait 40");
        Assert.Equal(1, goriya.health);
        Assert.Null(GameObject.Find("Arrow(Clone)"));
        Game.Do("Z");
        Game.Do("wait 1");
        // With no rupees left, Z makes no arrow.
        Assert.Null(GameObject.Find("Arrow(Clone)"));
    }

    [Fact]
    public void BoomerangFreezesAndComesBackWithACooldown()
    {
        Dungeon.Start();
        Equip(PlayerMovementController.SecondWeapon.Boomarang);
        var stalfo = Stalfo(7, 5);
        Game.Do("Right 1");
        Game.Do("Z");
        Assert.NotNull(GameObject.Find("bomarang(Clone)"));
        Game.Do("wait 40");
        // The hit replaces the Stalfo's long freeze with one whose remaining time is between 1.5
        // and 2.
        Assert.True(stalfo.Frozen && stalfo.frozenTime < 2 && stalfo.frozenTime > 1.5f);
        Game.Do("wait 40");
        Assert.Null(GameObject.Find("bomarang(Clone)"));
        Game.Do("Z");
        // Pressing Z right after the boomerang returns does nothing, and after another wait of 40
        // it throws again.
        Assert.Null(GameObject.Find("bomarang(Clone)"));
        Game.Do("wait 40");
        Game.Do("Z");
        Assert.NotNull(GameObject.Find("bomarang(Clone)"));
    }

    [Fact]
    public void BombBlastsAroundIt()
    {
        Dungeon.Start();
        Equip(PlayerMovementController.SecondWeapon.Bomb);
        Pmc.bomb = 1;
        var stalfo = Stalfo(6, 5);
        var keese = Dungeon.Enemy<KeeseController>("Keese", Dungeon.Rooms[0], 4, 7);
        Game.Do("Z");
        Assert.Equal(0, Pmc.bomb);
        Assert.NotNull(GameObject.Find("placedBomb(Clone)"));
        Game.Do("wait 61");
        Assert.Null(GameObject.Find("placedBomb(Clone)"));
        // The blast shows nine explosions, which hurt the Stalfo at (6, 5) and destroy the Keese
        // at (4, 7).
        Assert.Equal(9, All("Explosion(Clone)").Count);
        Assert.Equal(1, stalfo.health);
        Assert.True(keese == null);
        Game.Do("wait 62");
        Assert.Empty(All("Explosion(Clone)"));
        Game.Do("Z");
        // With no bombs left, no bomb is placed.
        Assert.Null(GameObject.Find("placedBomb(Clone)"));
    }

    /// <summary>Throws the hook upward from (4, 5) and runs until the hook is idle again.</summary>
    internal static void ThrowHookUp()
    {
        var skills = Dungeon.Player.GetComponent<SpecialSkills>();
        Dungeon.Player.transform.position = new Vector3(4, 5);
        Game.Do("Up 1");
        Game.Do("wait 1");
        Game.Do("Z");
        // Input during the throw must not move the player, so At stays at x 4 while control is
        // frozen.
        Game.Do("Right 30");
        Assert.Equal(4, At.x);
        Assert.True(skills.freezePlayerControl);
        // The loop waits until the hook's state returns to 0, with a cap of 600 steps so a hook
        // that never finishes cannot loop forever.
        for (int i = 0; i < 600 && skills.state != 0; i++) Game.Do("wait 1");
        Assert.False(skills.freezePlayerControl);
        Assert.Null(GameObject.Find("Hook"));
    }

    [Fact]
    public void HookKillsPullsOrIsPulled()
    {
        Dungeon.Start();
        Equip(PlayerMovementController.SecondWeapon.Bow);
        Game.Do("Z");
        // With the bow equipped, Z never creates a Hook object.
        Game.Do("Z");
        Assert.Null(GameObject.Find("Hook"));
        Game.Do("wait 30");
        Equip(PlayerMovementController.SecondWeapon.Hook);
        var keese = Dungeon.Enemy<KeeseController>("Keese", Dungeon.Rooms[0], 4, 8);
        ThrowHookUp();
        Assert.True(keese == null);
        var stalfo = Stalfo(4, 8);
        ThrowHookUp();
        // An enemy that is hooked ends one unit above the player, with its collider back on and
        // its hooked flag cleared.
        Assert.Equal(At + Vector3.up, stalfo.transform.position);
        Assert.True(stalfo.GetComponent<BoxCollider2D>().enabled && !stalfo.isHooked);
        stalfo.transform.position = new Vector3(12, 8);
        var goriya = Dungeon.Enemy<GoriyaController>("Goriya", Dungeon.Rooms[0], 4, 8);
        goriya.FreezeEnemy(100);
        ThrowHookUp();
        Assert.Equal(At + Vector3.up, goriya.transform.position);
        Assert.True(goriya.GetComponent<BoxCollider2D>().enabled && !goriya.isHooked);
        goriya.transform.position = new Vector3(12, 6);
        ThrowHookUp();
        // With the enemies moved out of the column, the hook pulls the player up to y 7.7, rounded
        // to two places.
        Assert.Equal((4, 7.7), (At.x, System.Math.Round(At.y, 2)));
        Assert.True(Dungeon.Player.GetComponent<BoxCollider2D>().enabled);
        var tile = Dungeon.Tile("Tile_Block", Dungeon.Rooms[0], 4, 8, false, "MoveableTile");
        tile.AddComponent<HookMoveTile>();
        ThrowHookUp();
        ThrowHookUp();
        // After two throws, the tile ends one unit nearer the player, and a Tile_NONE marks its
        // old spot at (4, 8).
        Assert.Equal(new Vector3(4, 7), tile.transform.position);
        Assert.Equal(new Vector3(4, 8), Dungeon.Rooms[0].Find("Tile_NONE(Clone)").position);
    }
}
