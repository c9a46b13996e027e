/*
 * Checks the cube puzzle on levels built from digit layers. A left click marks a cube red and a
 * right click unmarks it. Two marked cubes in one layer lift a moving cube to their corner, one
 * layer up, unless something blocks it. Build replaces level and runs its first frame, and cells
 * are read back from levelArray by column, row and layer.
 */
using UnityEngine;
using Xunit;

public class CubeTests : SceneTest
{
    readonly GameObject player;
    LevelGenerator level;

    public CubeTests()
    {
        player = Section.Player();
    }

    GameObject Build(params string[] layers)
    {
        level = Level("section1", player, layers);
        Host.Frame(0.1f);
        return level.levelArray[0, 0, 0];
    }

    void Click(int button, int x, int y, int z)
    {
        Section.Click(player, level.levelArray[x, y, z], button);
    }

    bool Red(int x, int y, int z) => level.levelArray[x, y, z].GetComponent<Renderer>().material.color.Equals(Color.red);

    [Fact]
    public void LeftClickMarksACubeRedAndRightClickGivesItsColourBack()
    {
        GameObject block = Build("1");
        Color own = block.GetComponent<Renderer>().material.color;

        Click(0, 0, 0, 0);
        Assert.True(block.GetComponent<Cube>().GetClicked());
        Assert.True(Red(0, 0, 0));
        Click(1, 0, 0, 0);
        Assert.False(block.GetComponent<Cube>().GetClicked());
        Assert.Equal(own, block.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void ClickFromTooFarOrInTheAirChangesNothing()
    {
        GameObject block = Build("1");

        // A click from 2.2 away counts as too far, and a click while the player is not grounded is
        // ignored too, so the cube stays unmarked.
        Section.Click(player, block, 0, 2.2f);
        player.GetComponent<CharacterController>().isGrounded = false;
        Click(0, 0, 0, 0);
        Assert.False(block.GetComponent<Cube>().GetClicked());
        Assert.False(Red(0, 0, 0));
    }

    [Fact]
    public void TwoMarksLiftTheMovingCubeAtTheirCornerAndUnmarkingLowersIt()
    {
        // Moving cube '2' sits at column 0, row 2, layer 1. The marks at (0, 0, 2) and (2, 2, 2)
        // meet at column 0, row 2 of layer 2, which in section1 is world (0, 2, 2). The cubes
        // under each mark turn red as well.
        Build("111/111/111", "100/000/201", "100/000/001");
        GameObject moving = level.levelArray[0, 2, 1];

        Click(0, 0, 0, 2);
        Click(0, 2, 2, 2);
        At(new Vector3(0, 2, 2), moving);
        Assert.Same(moving, level.levelArray[0, 2, 2]);
        Assert.Null(level.levelArray[0, 2, 1]);
        Assert.True(Red(0, 0, 2) && Red(2, 2, 2) && Red(0, 0, 1) && Red(2, 2, 1));
        Assert.False(Red(0, 0, 0));

        Click(1, 0, 0, 2);
        At(new Vector3(0, 1, 2), moving);
        Assert.Same(moving, level.levelArray[0, 2, 1]);
        Assert.Null(level.levelArray[0, 2, 2]);
        Assert.NotNull(level.levelArray[0, 2, 0].GetComponent<Cube>());
        Assert.False(Red(2, 2, 2) || Red(0, 0, 1) || Red(2, 2, 1));
    }

    [Fact]
    public void AMarkTakenBackBeforeItsPairIsMadeNoLongerCounts()
    {
        Build("111/111/111", "100/000/201", "100/000/001");
        GameObject moving = level.levelArray[0, 2, 1];

        // Marking and then unmarking (0, 0, 2) before the second mark leaves no pair, so the lift
        // only rises once that cube is marked again.
        Click(0, 0, 0, 2);
        Click(1, 0, 0, 2);
        Click(0, 2, 2, 2);
        At(new Vector3(0, 1, 2), moving);
        Assert.False(Red(0, 0, 2));
        Click(0, 0, 0, 2);
        At(new Vector3(0, 2, 2), moving);
    }

    [Fact]
    public void ALiftAlreadyUpIsReclaimedByMarksAboveIt()
    {
        Build("111/111/111", "100/000/201", "100/000/001", "100/000/001");
        GameObject moving = level.levelArray[0, 2, 1];

        Click(0, 0, 0, 2);
        Click(0, 2, 2, 2);
        // A second pair one layer up lifts the cube on to layer 3. Unmarking one of those marks
        // drops it back to layer 1, not to layer 2.
        Click(0, 0, 0, 3);
        Click(0, 2, 2, 3);
        At(new Vector3(0, 3, 2), moving);
        Assert.Same(moving, level.levelArray[0, 2, 3]);
        Click(1, 2, 2, 3);
        At(new Vector3(0, 1, 2), moving);
        Assert.Same(moving, level.levelArray[0, 2, 1]);
    }

    [Fact]
    public void ACubeBetweenTheMarksOrThePlayerOnTheLiftStopsIt()
    {
        // The corner cell (0, 1, 1) is empty, but the cube at (1, 1, 1) lies between it and the
        // mark at (2, 1, 1), so the lift stays at layer 0.
        Build("000/200", "100/011");
        GameObject moving = level.levelArray[0, 1, 0];
        Click(0, 0, 0, 1);
        Click(0, 2, 1, 1);
        At(new Vector3(0, 0, 1), moving);

        // Both moving cubes, at column 2 row 0 and at column 0 row 2, have a cube right above them
        // in layer 1, so neither of them rises.
        Build("112/111/211", "101/000/101", "100/000/001");
        Click(0, 0, 0, 2);
        Click(0, 2, 2, 2);
        At(new Vector3(0, 0, 2), level.levelArray[0, 2, 0]);
        At(new Vector3(-2, 0, 0), level.levelArray[2, 0, 0]);

        Build("00/20", "10/01");
        moving = level.levelArray[0, 1, 0];
        // Once the player is inside the lift's first child trigger, the pair does not lift it, and
        // neither mark stays red.
        moving.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Click(0, 0, 0, 1);
        Click(0, 1, 1, 1);
        At(new Vector3(0, 0, 1), moving);
        Assert.False(Red(0, 0, 1) || Red(1, 1, 1));
    }

    [Fact]
    public void AnUnstableCubeSinksBackSixSecondsAfterItsLiftAndReleasesItsMarks()
    {
        Build("00/40", "10/01");
        GameObject unstable = level.levelArray[0, 1, 0];
        Click(0, 0, 0, 1);
        Click(0, 1, 1, 1);
        At(new Vector3(0, 1, 1), unstable);

        // Run(5.8) is 58 frames and the cube is still up. By 6.4 s it is partway down, and by 7.4
        // s it is back in its old cell with both marks cleared.
        Run(5.8f);
        At(new Vector3(0, 1, 1), unstable);
        Run(0.6f);
        Assert.InRange(unstable.transform.position.y, 0.1f, 0.9f);
        Run(1);
        At(new Vector3(0, 0, 1), unstable);
        Assert.Same(unstable, level.levelArray[0, 1, 0]);
        Assert.False(Red(0, 0, 1) || Red(1, 1, 1));
    }

    [Theory]
    [InlineData("section1", 0, 1, 0)]
    [InlineData("section3.5", 1, 0, 0)]
    [InlineData("section3.3", -1, 0, 0)]
    public void AClickedElevatorTravelsItsHeightAtSpeedAndBack(string name, float x, float y, float z)
    {
        // The elevator's direction depends on the level name: up for section1, +x for section3.5,
        // -x for section3.3. A second click half way does not stop it: after 1 s it is 1 to 1.2
        // from its start, and within 3.5 s more it is home.
        level = Level(name, player, "5");
        Set(level, "targetHeight", 2);
        Host.Frame(0.1f);
        GameObject elevator = level.levelArray[0, 0, 0];

        Click(0, 0, 0, 0);
        Run(0.5f);
        Click(0, 0, 0, 0);
        Run(0.5f);
        Assert.InRange(Vector3.Distance(new Vector3(), elevator.transform.position), 1, 1.2f);
        At(new Vector3(x, y, z) * Vector3.Distance(new Vector3(), elevator.transform.position), elevator);
        Run(3.5f);
        At(new Vector3(), elevator);
    }
}
