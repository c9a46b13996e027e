/*
 * Checks that a level generator builds each digit of its text as a prefab clone in levelArray.
 * Each clone is placed by a per-level mapping from column, row and layer to world position.
 */
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void StartBuildsEachDigitFromItsPrefabAtTheDefaultPlace()
    {
        LevelGenerator level = Level("section1", Section.Player(), "1234/5670", "0001/0000");
        level.startPosition = new Vector3(10, 20, 30);
        Set(level, "targetHeight", 2);
        Host.Frame(0.1f);

        GameObject[,,] cells = level.levelArray;
        Assert.Equal("Cube(Clone)", cells[0, 0, 0].name);
        Assert.Equal("MovingCube(Clone)", cells[1, 0, 0].name);
        Assert.Equal("UnstableCube(Clone)", cells[3, 0, 0].name);
        Assert.Equal(2, Get<int>(cells[0, 1, 0].GetComponent<elevatorCube>(), "targetHeight"));
        Assert.Null(cells[2, 0, 0]);
        Assert.Null(cells[1, 1, 0]);
        Assert.Null(cells[2, 1, 0]);
        Assert.Null(cells[3, 1, 0]);
        // In section1, starting from (10, 20, 30), column +1 moves world x by -1, row +1 moves z
        // by +1 and layer +1 moves y by +1. So column 3 of layer 1 lands at (7, 21, 30).
        At(new Vector3(9, 20, 30), cells[1, 0, 0]);
        At(new Vector3(10, 20, 31), cells[0, 1, 0]);
        At(new Vector3(7, 21, 30), cells[3, 0, 1]);
    }

    [Theory]
    [InlineData("section3.1", -1, -1, 0)]
    [InlineData("section3.2", -1, 0, 1)]
    [InlineData("section3.4", -1, 0, -1)]
    [InlineData("section3.6", 1, 0, 1)]
    public void NamedLevelsPlaceCubesByTheirOwnMappings(string name, float x, float y, float z)
    {
        LevelGenerator level = Level(name, null, "00/00", "01/00");
        Host.Frame(0.1f);

        At(new Vector3(x, y, z), level.levelArray[1, 0, 1]);
    }
}
