using UnityEngine;

/// <summary>
/// Does Unity's part for one section scene: builds its objects as the Inspector sets them, and
/// clicks a cube the way the player does.
/// </summary>
public static class Section
{
    public const float Step = 0.02f;
    static GameObject entered;

    /// <summary>
    /// A grounded player, tagged Player, with a child camera tagged MainCamera.
    /// </summary>
    public static GameObject Player()
    {
        var player = new GameObject("Player") { tag = "Player" };
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.parent = player.transform;
        player.AddComponent<CharacterController>().isGrounded = true;
        player.AddComponent<FirstPersonController>();
        return player;
    }

    /// <summary>
    /// An object with a renderer and a collider, as every block of the scene has.
    /// </summary>
    public static GameObject Block(string name)
    {
        var block = new GameObject(name);
        block.AddComponent<MeshRenderer>();
        block.AddComponent<MeshCollider>();
        return block;
    }

    public static LevelGenerator Level(string name, string text, GameObject player)
    {
        var level = new GameObject("LevelGenerator").AddComponent<LevelGenerator>();
        level.levelText = new TextAsset(text) { name = name };
        level.player = player;
        level.interactingPrefab = Host.Prefab(Block("Cube"));
        level.interactingPrefab.AddComponent<Cube>();
        level.movingPrefab = Moving("MovingCube");
        level.unstablePrefab = Moving("UnstableCube");
        level.elevatorPrefab = Host.Prefab(Block("ElevatorCube"));
        level.elevatorPrefab.AddComponent<elevatorCube>();
        return level;
    }

    static GameObject Moving(string name)
    {
        GameObject cube = Block(name);
        cube.AddComponent<MovingCube>();
        new GameObject("CubeTrigger").AddComponent<CubeTrigger>().transform.parent = cube.transform;
        return Host.Prefab(cube);
    }

    /// <summary>
    /// The player steps to distance in front of the target (its -z side, facing +z), the mouse
    /// enters it, and the button goes down and up.
    /// </summary>
    public static void Click(GameObject player, GameObject target, int button, float distance = 1.2f)
    {
        player.transform.position = target.transform.position - new Vector3(0, 0, distance);
        player.transform.rotation = Quaternion.identity;
        if (entered)
        {
            entered.SendMessage("OnMouseExit");
        }
        entered = target;
        target.SendMessage("OnMouseEnter");
        Host.MouseDown(button);
        Host.Frame(Step);
        Host.MouseUp(button);
        Host.Frame(Step);
    }
}
