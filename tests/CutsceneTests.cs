/*
 * Checks the cutscene scripts and the fading floor. Make lifts the cubes of level one and removes
 * them. It then turns the floor back on and fills the empty special cells of the later levels. A
 * second Make half a second later does not build those cells again. The floor piece made in the
 * constructor starts unseen, and it is the piece the cutscenes show again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CutsceneTests : SceneTest
{
    readonly GameObject player;
    readonly GameObject floor;

    public CutsceneTests()
    {
        player = Section.Player();
        floor = Section.Block("Floor");
        floor.AddComponent<Invisible>().fadeSpeed = 1;
    }

    Cutscene Cutscene(LevelGenerator one, LevelGenerator two, LevelGenerator three = null)
    {
        var cutscene = new GameObject("Cutscene").AddComponent<Cutscene>();
        cutscene.levelgen1 = one.gameObject;
        cutscene.levelgen2 = two.gameObject;
        cutscene.levelgen3 = three?.gameObject;
        cutscene.floord = new List<GameObject> { floor };
        // moveup 3 is the height the level-one cubes rise to, checked as y between 2.8 and 3 after
        // 2.9 s.
        cutscene.moveup = 3;
        Host.Frame(0.1f);
        return cutscene;
    }

    [Fact]
    public void MakeLiftsLevelOneThenRevealsLevelTwoOnce()
    {
        LevelGenerator one = Level("section1", player, "25");
        LevelGenerator two = Level("section2", player, "367");
        Cutscene cutscene = Cutscene(one, two);
        GameObject moving = one.levelArray[0, 0, 0];
        GameObject elevator = one.levelArray[1, 0, 0];

        cutscene.Make();
        Run(0.5f);
        cutscene.Make();
        // At 2.9 s the cubes are near the top, level two is still empty and the floor is off. At
        // 3.0 s the cubes are gone, and digits 3, 6 and 7 of level two appear as moving, unstable
        // and elevator cubes.
        Run(2.4f);
        Assert.InRange(moving.transform.position.y, 2.8f, 3);
        Assert.InRange(elevator.transform.position.y, 2.8f, 3);
        Assert.Null(two.levelArray[0, 0, 0]);
        Assert.False(floor.GetComponent<Renderer>().enabled);

        Run(0.1f);
        Assert.False(moving);
        Assert.False(elevator);
        Assert.True(floor.GetComponent<Renderer>().enabled);
        GameObject revealed = two.levelArray[0, 0, 0];
        Assert.Equal("MovingCube(Clone)", revealed.name);
        Assert.Equal("UnstableCube(Clone)", two.levelArray[1, 0, 0].name);
        Assert.Equal("ElevatorCube(Clone)", two.levelArray[2, 0, 0].name);
        Run(1);
        // The cell still holds the same object a second later, so the second Make did not reveal
        // the level again.
        Assert.Same(revealed, two.levelArray[0, 0, 0]);
    }

    [Fact]
    public void MakeOnAnXLevelRevealsTheHiddenCubesOfLevelsTwoAndThreeAfterOneSecond()
    {
        LevelGenerator one = Level("section1", player, "2");
        LevelGenerator two = Level("section3.5", player, "08");
        LevelGenerator three = Level("section3.3", player, "08");
        Cutscene cutscene = Cutscene(one, two, three);
        GameObject moving = one.levelArray[0, 0, 0];

        cutscene.Make();
        // Here the reveal comes at 1 s. Each "08" level places its '8' cube by its own mapping: +z
        // for section3.5 and -z for section3.3.
        Run(0.9f);
        Assert.Null(two.levelArray[1, 0, 0]);
        Run(0.1f);
        At(new Vector3(0, 0, 1), two.levelArray[1, 0, 0]);
        At(new Vector3(0, 0, -1), three.levelArray[1, 0, 0]);
        Assert.False(moving);
    }

    [Fact]
    public void ThirdCutsceneRevealsLevelTwoAfterOneSecondOnce()
    {
        LevelGenerator one = Level("section1", player, "1");
        LevelGenerator two = Level("section3.6", player, "08");
        var third = new GameObject("CutsceneThird").AddComponent<CutsceneThird>();
        third.levelgen1 = one.gameObject;
        third.levelgen2 = two.gameObject;
        third.floord = new List<GameObject> { floor };
        Host.Frame(0.1f);
        GameObject cube = one.levelArray[0, 0, 0];

        third.Make();
        Run(0.5f);
        third.Make();
        Run(0.4f);
        Assert.Null(two.levelArray[1, 0, 0]);
        Run(0.1f);
        GameObject revealed = two.levelArray[1, 0, 0];
        At(new Vector3(0, 0, 1), revealed);
        Assert.False(cube);
        Assert.True(floor.GetComponent<Renderer>().enabled);
        Run(1);
        Assert.Same(revealed, two.levelArray[1, 0, 0]);
    }

    [Fact]
    public void AFloorPieceStartsUnseenAndFadesInAtItsSpeed()
    {
        Host.Frame(0.1f);
        Renderer renderer = floor.GetComponent<Renderer>();
        Assert.False(renderer.enabled || floor.GetComponent<Collider>().enabled);
        // Start hides the piece: its renderer and collider are off and its alpha is 0.
        Assert.Equal(0, renderer.material.color.a);

        floor.GetComponent<Invisible>().fadeInObject();
        Assert.True(renderer.enabled && floor.GetComponent<Collider>().enabled);
        Run(0.5f);
        // With fadeSpeed 1, alpha reads 0.6 after five frames of 0.1. It then reaches at least 1
        // and holds still.
        Assert.Equal(0.6f, renderer.material.color.a, 0.001f);
        Run(1);
        Assert.InRange(renderer.material.color.a, 1, 1.1f);
        float end = renderer.material.color.a;
        Run(1);
        Assert.Equal(end, renderer.material.color.a);
    }
}
