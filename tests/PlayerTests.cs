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
        Game.Do("Up 1");
        Assert.Equal(new Vector3(4.5f, 5), At);
        Game.Do("Up 60");
        Assert.Equal(PlayerMovementController.Direction.Up, Pmc.state);
        Assert.Equal(new Vector3(4.5f, 8), At);
    }
}
