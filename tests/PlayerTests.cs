/*
 * Checks Player_Manager.DirectionToIndex for eight directions: the index counts anticlockwise from
 * up (0) through left, down and right, with the diagonals between them. The assembly attribute
 * runs tests one at a time, because they share one static scene and Console.Out.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
    [Fact]
    public void DirectionToIndexNamesTheEightDirections()
    {
        Assert.Equal(0, Player_Manager.DirectionToIndex(new Vector2(0, 1), 8));
        Assert.Equal(1, Player_Manager.DirectionToIndex(new Vector2(-1, 1), 8));
        Assert.Equal(2, Player_Manager.DirectionToIndex(new Vector2(-1, 0), 8));
        Assert.Equal(3, Player_Manager.DirectionToIndex(new Vector2(-1, -1), 8));
        Assert.Equal(4, Player_Manager.DirectionToIndex(new Vector2(0, -1), 8));
        Assert.Equal(5, Player_Manager.DirectionToIndex(new Vector2(1, -1), 8));
        Assert.Equal(6, Player_Manager.DirectionToIndex(new Vector2(1, 0), 8));
        Assert.Equal(7, Player_Manager.DirectionToIndex(new Vector2(1, 1), 8));
    }
}
