/*
 * Checks the player scripts: spawn and movement from input axes, crouch, jump and pause, pushing
 * rigid bodies, checkpoints and stones that save the spawn point, and the interactor's overlap
 * count. Input set through Host takes effect on the next frame. Every expected position follows
 * from 0.1 s frames.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void PlayerStartsAtTheSpawnPointWalksTheWayItFacesAndLooksWithinLimits()
    {
        // The spawn point in PlayerPrefs x, y and z is set before the first frame, where the
        // player is placed.
        PlayerPrefs.SetFloat("x", 1);
        PlayerPrefs.SetFloat("y", 2);
        PlayerPrefs.SetFloat("z", 3);
        GameObject player = Section.Player();
        Host.Frame(0.1f);
        At(new Vector3(1, 2, 3), player);

        Host.SetAxis("Mouse X", 45);
        Host.SetAxis("Mouse Y", 100);
        Host.Frame(0.1f);
        Host.SetAxis("Mouse X", 0);
        Host.SetAxis("Vertical", 1);
        Host.Frame(0.1f);
        // After the turn, one frame of Vertical 1 walks 0.4 along +x. A Mouse Y of 100 leaves the
        // camera's up component between 0.98 and 0.99, so the pitch is clamped.
        At(new Vector3(1.4f, 2, 3), player);
        Vector3 look = player.GetComponentInChildren<Camera>().transform.rotation * Vector3.forward;
        Assert.InRange(look.y, 0.98f, 0.99f);
    }

    [Fact]
    public void PlayerCrouchesStandsWithRoomAboveJumpsFallsAndHoldsStillWhenPaused()
    {
        GameObject player = Section.Player();
        var body = player.GetComponent<CharacterController>();
        Host.Frame(0.1f);

        Host.Press(KeyCode.LeftControl);
        Run(0.4f);
        // Crouching shrinks the controller height to 0.5 within 0.4 s. One crouched frame of
        // walking covers 0.2 along z.
        Assert.Equal(0.5f, body.height);
        Host.SetAxis("Vertical", 1);
        Host.Frame(0.1f);
        At(new Vector3(0, 0, 0.2f), player);
        Host.SetAxis("Vertical", 0);

        GameObject ceiling = Section.Block("Ceiling");
        // A ceiling 0.8 above the player keeps it crouched when LeftControl is pressed again. Once
        // the ceiling is gone, it stands back up to 1.7.
        ceiling.transform.position = new Vector3(0, 0.8f, 0.2f);
        Host.Press(KeyCode.LeftControl);
        Run(0.4f);
        Assert.Equal(0.5f, body.height);
        Object.Destroy(ceiling);
        Host.Press(KeyCode.LeftControl);
        Run(0.4f);
        Assert.Equal(1.7f, body.height);

        PauseMenu.GameIsPaused = true;
        Host.Press(KeyCode.Space);
        Host.Frame(0.1f);
        PauseMenu.GameIsPaused = false;
        At(new Vector3(0, 0, 0.2f), player);
        Host.Press(KeyCode.Space);
        Host.Frame(0.1f);
        // The jump frame rises 0.7, and the next frame in the air adds only 0.4.
        At(new Vector3(0, 0.7f, 0.2f), player);
        body.isGrounded = false;
        Host.Frame(0.1f);
        At(new Vector3(0, 1.1f, 0.2f), player);
    }

    [Fact]
    public void PlayerPushesOnlyLooseBodiesOnItsLayersSideways()
    {
        GameObject player = Section.Player();
        BasicRigidBodyPush push = player.AddComponent<BasicRigidBodyPush>();
        push.canPush = true;
        push.pushLayers = 1 << 8;
        GameObject crate = Section.Block("Crate");
        crate.layer = 8;
        Rigidbody body = crate.AddComponent<Rigidbody>();
        body.mass = 2;
        void Hit(float x, float y)
        {
            player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = crate.GetComponent<Collider>(), moveDirection = new Vector3(x, y, 0) });
        }

        Hit(1, 0.5f);
        // A hit of (1, 0.5) on the mass-2 crate gives it a velocity of (0.55, 0, 0), with the
        // vertical part dropped. Each later hit leaves it at zero: one moving down, one on a
        // kinematic body, one off layer 8 and one with canPush false.
        Assert.True(new Vector3(0.55f, 0, 0) == body.velocity);
        body.velocity = new Vector3();
        Hit(1, -1);
        body.isKinematic = true;
        Hit(1, 0);
        body.isKinematic = false;
        crate.layer = 0;
        Hit(1, 0);
        crate.layer = 8;
        push.canPush = false;
        Hit(1, 0);
        Assert.True(new Vector3() == body.velocity);
    }

    [Fact]
    public void EnteringACheckpointSavesItAsTheSpawnPointForThePlayerOnly()
    {
        GameObject player = Section.Player();
        var track = new GameObject("Track");
        new GameObject("Checkpoints").transform.parent = track.transform;
        GameObject point = Section.Block("Checkpoint");
        point.transform.position = new Vector3(1, 2, 3);
        point.transform.parent = track.transform.Find("Checkpoints");
        Checkpoint checkpoint = point.AddComponent<Checkpoint>();
        track.AddComponent<Track>();
        Host.Frame(0.1f);

        // A collider that is not the player's leaves Track.check null. The player's collider sets
        // it to this checkpoint and saves the checkpoint's position as the spawn point.
        point.SendMessage("OnTriggerEnter", Section.Block("Crate").GetComponent<Collider>());
        Assert.Null(track.GetComponent<Track>().check);
        point.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Same(checkpoint, track.GetComponent<Track>().check);
        Assert.True(new Vector3(1, 2, 3) == Spawn());
    }

    [Fact]
    public void PressingEOnAStoneWithinReachSavesItsSpawnPointAndLoadsItsScene()
    {
        GameObject block = Section.Block("Stone");
        block.transform.position = new Vector3(0, 0, 4);
        Stone stone = block.AddComponent<Stone>();
        stone.camera = new GameObject("Camera").AddComponent<Camera>();
        stone.nextScene = 2;
        stone.new_pos = new Vector3(5, 6, 7);
        Host.Frame(0.1f);
        // Reach lies between 3 and 4. Pressing E with the stone 4 from the origin loads nothing;
        // at 3 it loads nextScene and saves new_pos as the spawn.
        block.SendMessage("OnMouseEnter");

        Host.Press(KeyCode.E);
        Host.Frame(0.1f);
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        block.transform.position = new Vector3(0, 0, 3);
        Host.Press(KeyCode.E);
        Host.Frame(0.1f);
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.True(new Vector3(5, 6, 7) == Spawn());
    }

    [Fact]
    public void InteractorCountsAtMostThreeCollidersOnItsLayersWithinItsRadius()
    {
        Interactor interactor = new GameObject("Interactor").AddComponent<Interactor>();
        Set(interactor, "_interactionPoint", interactor.transform);
        Set(interactor, "_interactableMask", (LayerMask)(1 << 6));
        var near = new GameObject[4];
        for (int i = 0; i < near.Length; i++)
        {
            near[i] = Section.Block("Near");
            near[i].layer = 6;
            near[i].transform.position = new Vector3(i - 1.5f, 0, 0);
        }
        GameObject far = Section.Block("Far");
        far.layer = 6;
        far.transform.position = new Vector3(0, 0, 5);
        // The four layer-6 blocks lie within 1.5 of the point, the far one is 5 away and the wall
        // is on another layer. The count stops at three, then drops to two once two blocks are
        // destroyed.
        Section.Block("Wall").transform.position = new Vector3(0, 0, 1);

        Host.Frame(0.1f);
        Assert.Equal(3, Get<int>(interactor, "_numFound"));
        Object.Destroy(near[0]);
        Object.Destroy(near[1]);
        Host.Frame(0.1f);
        Assert.Equal(2, Get<int>(interactor, "_numFound"));
    }
}
