/*
 * Checks the button and door scripts. A click on the button from the ground turns the button and
 * the shared doors green, and the door trigger only plays its animations once the doors are green.
 * With cutscene set, the same click also starts the third cutscene. Each test sets the scripts'
 * public fields by hand and runs one 0.1 s frame before acting, so their start-up code has run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ButtonTests : SceneTest
{
    readonly GameObject player;
    readonly Material green = new Material();
    readonly Material red = new Material();

    public ButtonTests()
    {
        player = Section.Player();
    }

    OpenDoors Doors()
    {
        GameObject block = Section.Block("Doors");
        // The doors get three materials because the assertions read slot 2, the slot the door
        // scripts paint red or green.
        block.GetComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
        OpenDoors doors = block.AddComponent<OpenDoors>();
        doors.greenMat = green;
        doors.redMat = red;
        return doors;
    }

    [Fact]
    public void GroundedClickTurnsButtonAndDoorsGreenAndStartsTheThirdCutscene()
    {
        OpenDoors doors = Doors();
        // The '8' cell of an "08" level is empty at first, so a non-null levelArray[1, 0, 0] after
        // Run(1) shows that the cutscene ran.
        LevelGenerator next = Level("section3.5", player, "08");
        var third = new GameObject("CutsceneThird").AddComponent<CutsceneThird>();
        third.levelgen1 = Level("section1", player, "1").gameObject;
        third.levelgen2 = next.gameObject;
        third.floord = new List<GameObject>();
        GameObject block = Section.Block("Button");
        block.transform.position = new Vector3(5, 0, 5);
        Button button = block.AddComponent<Button>();
        button.buttonAnim = block.AddComponent<Animator>();
        button.greenMat = green;
        button.player = player;
        button.doors = doors.gameObject;
        button.cutscene = true;
        button.cutsceneObject = third.gameObject;
        Host.Frame(0.1f);

        player.GetComponent<CharacterController>().isGrounded = false;
        // While the player is in the air, the click is ignored: the animator gets no triggers and
        // the button does not turn green.
        Section.Click(player, block, 0, 0.8f);
        Assert.Empty(button.buttonAnim.triggers);
        Assert.False(button.isGreen());

        player.GetComponent<CharacterController>().isGrounded = true;
        Section.Click(player, block, 0, 0.8f);
        Assert.Equal(new[] { "clicked", "stopclicked" }, button.buttonAnim.triggers);
        Assert.Same(green, block.GetComponent<Renderer>().material);
        Assert.True(doors.canOpen);
        Assert.Same(green, doors.GetComponent<Renderer>().materials[2]);
        Run(1);
        Assert.NotNull(next.levelArray[1, 0, 0]);
    }

    [Fact]
    public void DoorsStayRedAndShutUntilTurnedGreen()
    {
        OpenDoors doors = Doors();
        var trigger = new GameObject("DoorTrigger");
        Doors entrance = trigger.AddComponent<Doors>();
        entrance.mydoors = doors.gameObject;
        entrance.doorAnim = trigger.AddComponent<Animator>();
        Collider body = player.GetComponent<Collider>();
        Host.Frame(0.1f);

        // Before changeMatToGreen the doors show red, and entering or leaving the trigger plays no
        // animation.
        Assert.Same(red, doors.GetComponent<Renderer>().materials[2]);
        trigger.SendMessage("OnTriggerEnter", body);
        trigger.SendMessage("OnTriggerExit", body);
        Assert.Empty(entrance.doorAnim.triggers);

        doors.changeMatToGreen();
        Host.Frame(0.1f);
        Assert.Same(green, doors.GetComponent<Renderer>().materials[2]);
        trigger.SendMessage("OnTriggerEnter", body);
        trigger.SendMessage("OnTriggerExit", body);
        Assert.Equal(new[] { "open", "close" }, entrance.doorAnim.triggers);
    }
}
