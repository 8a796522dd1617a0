/*
 * Places an enemy in the first room after Dungeon.Start and sets its timing fields small. It then
 * steps frames through Game.Do or Engine.Step and checks the enemy's local position, animator
 * values and projectiles, along with the player's health. Helpers such as Stalfo, Pmc and At come
 * through the static imports of WeaponTests and PlayerTests.
 */
using System;
using System.Linq;
using Script;
using UnityEngine;
using Xunit;
using static PlayerTests;
using static WeaponTests;

/// <summary>Each enemy in a room of the example's scene.</summary>
public class EnemyTests
{
    static Vector3 Local(Component c) => c.transform.localPosition;

    [Fact]
    public void StalfoPatrolsTheGridTurnsBackAtWallsAndDiesToTheSword()
    {
        Dungeon.Start();
        var stalfo = Stalfo(8, 5, false);
        for (int i = 0; i < 300; i++)
        {
            Engine.Step();
            var p = Local(stalfo);
            // Whenever the Stalfo is not mid-move it sits on a whole-number cell inside x 2..13
            // and y 2..8.
            if (!stalfo.startMove) Assert.True(p.x == Math.Round(p.x) && p.y == Math.Round(p.y) && p.x >= 2 && p.x <= 13 && p.y >= 2 && p.y <= 8);
        }
        while (!(stalfo.startMove && stalfo.transform.position == stalfo.lastPos && stalfo.nextPos != stalfo.lastPos)) Engine.Step();
        var start = stalfo.lastPos;
        // The wall goes 1.5 steps ahead along the move; from (8, 5) toward (9, 5), for example, it
        // lands at (9.5, 5).
        var wall = start + (stalfo.nextPos - start) * 1.5f;
        Dungeon.Tile("Tile_WALL", null, wall.x, wall.y);
        bool back = false;
        for (int i = 0; i < 40; i++)
        {
            Engine.Step();
            // Once blocked, the Stalfo never gets 0.7 units from its start, and it is back on the
            // start at some frame after the 20th.
            Assert.True(Vector3.Distance(stalfo.transform.position, start) < 0.7f);
            back |= i > 20 && stalfo.transform.position == start;
        }
        Assert.True(back);

        stalfo = Stalfo(6, 5);
        Pmc.health = 5;
        Dungeon.Player.transform.position = new Vector3(4, 5);
        Game.Do("Right 1");
        Game.Do("X");
        Game.Do("wait 1");
        // One sword hit from (4, 5) facing right leaves the Stalfo at health 1 with its sprite
        // turned red.
        Assert.Equal((1, true), (stalfo.health, stalfo.GetComponent<SpriteRenderer>().color.Equals(Color.red)));
        Game.Do("wait 31");
        // After 31 more frames it has been pushed one unit, from 6 to 7, and is white again.
        Assert.Equal((7.0, true), (Math.Round(Local(stalfo).x, 3), stalfo.GetComponent<SpriteRenderer>().color.Equals(Color.white)));
        stalfo.transform.localPosition = new Vector3(6, 5);
        Game.Do("X");
        Game.Do("wait 1");
        // The second hit destroys it, after which it compares equal to null.
        Assert.True(stalfo == null);
    }

    [Fact]
    public void KeeseSlowsSleepsAndWakes()
    {
        Dungeon.Start();
        var keese = Dungeon.Enemy<KeeseController>("Keese", Dungeon.Rooms[0], 8, 5);
        (keese.patrolTime, keese.sleepTransientTime, keese.sleepTime, keese.keeseAccelerate) = (1, 0.5f, 1, 0.05f);
        var anim = keese.GetComponent<Animator>();
        // Timeline in frames with a patrolTime of 1 s: the Keese is moving by 60, slowing between
        // 60 and 75 with animSpeed between 0.1 and 0.5, and still by 95. Its animSpeed stays 0
        // through 150, is back to 1 by 190, and it is moving again by 220.
        Game.Do("wait 60");
        Assert.NotEqual(new Vector3(8, 5), Local(keese));
        Game.Do("wait 15");
        Assert.InRange(anim.GetFloat("animSpeed"), 0.1f, 0.5f);
        Game.Do("wait 20");
        var asleep = Local(keese);
        Game.Do("wait 55");
        Assert.Equal((asleep, 0f), (Local(keese), anim.GetFloat("animSpeed")));
        Game.Do("wait 40");
        Assert.Equal(1, anim.GetFloat("animSpeed"));
        Game.Do("wait 30");
        Assert.NotEqual(asleep, Local(keese));
    }

    [Fact]
    public void GelMovesRestsAndPicksAStepOfOneOrTwo()
    {
        Dungeon.Start();
        var gel = Dungeon.Enemy<GelController>("Gel", Dungeon.Rooms[0], 8, 5);
        (gel.patrolTime, gel.sleepTime) = (0.5f, 0.5f);
        Game.Do("wait 30");
        var rest = Local(gel);
        Assert.NotEqual(new Vector3(8, 5), rest);
        Game.Do("wait 29");
        Assert.Equal(rest, Local(gel));
        Game.Do("wait 3");
        // Around frame 62, after 30 frames of patrol and 30 of rest, a new stepLength of 1 or 2 is
        // picked and patrolTime becomes half of it, 0.5 or 1.
        Assert.Contains(gel.stepLength, new[] { 1f, 2f });
        Assert.Equal(gel.stepLength / 2, gel.patrolTime);
        Game.Do("wait 20");
        Assert.NotEqual(rest, Local(gel));
    }

    [Fact]
    public void GoriyaThrowsABananaThatComesBackAndWaitsWhileFrozen()
    {
        Dungeon.Start();
        var enemies = Dungeon.Make("Enemies", Dungeon.Rooms[0], 0, 0).transform;
        var goriya = Dungeon.Enemy<GoriyaController>("Goriya", enemies, 4, 8);
        (goriya.waitTime, goriya.dist, goriya.bananaOffset) = (0.5f, 3, 1);
        goriya.FreezeEnemy(1);
        // Frozen for 1 s, the Goriya throws nothing within 55 frames; by frame 65 the banana
        // exists.
        Game.Do("wait 55");
        Assert.Null(GameObject.Find("banana(Clone)"));
        Game.Do("wait 10");
        var banana = GameObject.Find("banana(Clone)");
        // The banana is parented to the room, not to the Enemies object that holds the Goriya.
        Assert.Equal(Dungeon.Rooms[0], banana.transform.parent);
        Assert.True(goriya.GetComponent<Animator>().GetBool("Attack"));
        Game.Do("wait 20");
        Assert.Equal(4, Pmc.health);
        goriya.patrolTime = 1;
        Game.Do("wait 45");
        // Once it has come back the banana is destroyed and Attack clears, after which the Goriya
        // walks again.
        Assert.True(banana == null);
        Assert.False(goriya.GetComponent<Animator>().GetBool("Attack"));
        Game.Do("wait 20");
        Assert.NotEqual(new Vector3(4, 8), Local(goriya));
    }

    [Fact]
    public void TrapSlidesAtThePlayersRowAndBack()
    {
        Dungeon.Start();
        Stalfo(12, 2);
        var trap = Dungeon.Enemy<TrapController>("Trap", Dungeon.Rooms[0], 12, 8);
        (trap.distance_X, trap.speed0, trap.speed1) = (8, 8, 4);
        Game.Do("wait 10");
        // State 0 is rest at (12, 8). Walking up to the trap's row sets state 1, and 60 frames
        // later the state is 2 with the player's health down to 4.
        Assert.Equal((new Vector3(12, 8), 0), (Local(trap), trap.state));
        Game.Do("Up 45");
        Assert.Equal(1, trap.state);
        Game.Do("wait 60");
        Assert.Equal((2, 4), (trap.state, Pmc.health));
        Game.Do("Down 20");
        Game.Do("wait 110");
        Assert.Equal((new Vector3(12, 8), 0), (Local(trap), trap.state));
    }

    [Fact]
    public void WallmasterCarriesThePlayerAwayOrGoesBackIntoTheWall()
    {
        Dungeon.Start();
        UnityEngine.Object.Destroy(GameObject.Find("Stalfo"));
        Dungeon.Make("Wallmasters", Dungeon.Rooms[0], 0, 0).AddComponent<WallmasterManager>();
        Game.Do("Right 140");
        // Walking to the right wall brings out a single Wallmaster, and a second one appears 100
        // to 120 frames later.
        Assert.Single(All("Wallmaster(Clone)"));
        Game.Do("wait 100");
        Assert.Single(All("Wallmaster(Clone)"));
        Game.Do("wait 20");
        Assert.Equal(2, All("Wallmaster(Clone)").Count);
        Game.Do("wait 250");
        Assert.Empty(All("Wallmaster(Clone)"));
        // With every Wallmaster gone, the player stands at (39, 5), the camera is over that room
        // at (39.5, 6.7), and seizedByHand is cleared.
        Assert.Equal((new Vector3(39, 5), new Vector3(39.5f, 6.7f, -10), false), (At, Camera.main.transform.position, Pmc.seizedByHand));
    }

    [Fact]
    public void AquamentusPacesAndFiresThreeFireballsThatArriveTogether()
    {
        Dungeon.Start();
        Stalfo(12, 2);
        var boss = Dungeon.Enemy<AquamentuscOontroller>("Boss", Dungeon.Make("Aquamentus", Dungeon.Rooms[0], 11, 5).transform, 0, 0);
        (boss.offset, boss.height, boss.fireballSpeed, boss.player) = (new Vector3(-1.5f, 0), 0.5f, 6, Dungeon.Player);
        float min = 0, max = 0;
        for (int i = 0; i < 59; i++)
        {
            Engine.Step();
            (min, max) = (Math.Min(min, Local(boss).x), Math.Max(max, Local(boss).x));
        }
        // Over 59 frames the boss paces within local x -0.64 to 0.11 and moves more than 0.05 in
        // all.
        Assert.True(min >= -0.64f && max <= 0.11f && max - min > 0.05f);
        Game.Do("wait 2");
        var fireballs = All("fireball(Clone)").OrderBy(f => f.transform.position.y).ToList();
        Assert.Equal(3, fireballs.Count);
        Game.Do("wait 55");
        // After 55 frames the middle fireball is gone and the player is down to 5.
        Assert.Equal((5, true), (Pmc.health, fireballs[1] == null));
        Assert.Equal(fireballs[0].transform.position.x, fireballs[2].transform.position.x, 3);
        // The outer two fireballs keep the same x and stay 4 units apart in y.
        Assert.Equal(4, fireballs[2].transform.position.y - fireballs[0].transform.position.y, 0);
        Dungeon.Player.transform.position = new Vector3(9, 5);
        Game.Do("1");
        // God mode selects the bomb as the second weapon, so Z at (9, 5) places one, and 62 frames
        // later it has taken the boss to 3 health.
        Game.Do("Z");
        Game.Do("wait 62");
        Assert.Equal(3, boss.health);
        Pmc.secondWeapon = PlayerMovementController.SecondWeapon.Bow;
        Game.Do("Right 1");
        Game.Do("Z");
        Game.Do("wait 30");
        Assert.Equal(2, boss.health);
    }

    [Fact]
    public void DropsArePickupsLeftWhereTheEnemyDied()
    {
        Dungeon.Start();
        var stalfo = Stalfo(6, 5);
        stalfo.gameObject.AddComponent<DropController>().heart = true;
        stalfo.health = 1;
        Pmc.health = 3;
        Game.Do("Right 1");
        Game.Do("X");
        Game.Do("wait 1");
        // The heart appears at the Stalfo's x of 6 when the sword kills it, and walking over it
        // raises health from 3 to 5.
        Assert.Equal(6, GameObject.Find("heart(Clone)").transform.position.x, 1);
        Game.Do("Right 40");
        Assert.Equal(5, Pmc.health);
        Assert.Null(GameObject.Find("heart(Clone)"));
        // The movement controller off, health 0 loads no scene; the room's own key goes too, so only
        // DropController's health check keeps the keeper's key back.
        var keeper = Dungeon.Enemy<EnemyController>("Stalfo", Dungeon.Rooms[0], 8, 7);
        keeper.gameObject.AddComponent<DropController>().key = true;
        Pmc.enabled = false;
        Pmc.health = 0;
        UnityEngine.Object.Destroy(keeper.gameObject);
        UnityEngine.Object.Destroy(GameObject.Find("key(Clone)"));
        Game.Do("wait 1");
        Assert.Null(GameObject.Find("key(Clone)"));
    }
}
