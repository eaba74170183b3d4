/*
 * Exercise ladder and pipe climbing on a Level.Build scene. Trigger zones are entered by sending
 * OnTriggerEnter with the player's collider, which sets static Constants flags and shows HUD
 * objects. The attack component's startLadderClimbing, startClimbing and climbDown then move the
 * player and switch its agent, animator bools and rigidbody constraints. Mount points come from
 * child objects placed under tagged ladder and pipe objects.
 */
using UnityEngine;
using Xunit;

public class ClimbTests : SceneTest
{
    readonly Level level;
    readonly Rigidbody body;
    readonly NavMeshAgent agent;

    public ClimbTests()
    {
        level = Level.Build();
        body = level.player.GetComponent<Rigidbody>();
        agent = level.player.GetComponent<NavMeshAgent>();
        // These flags are statics on Constants and outlive a test, so each test resets them to
        // start off the ladder and not hanging.
        Constants.isHangingWithObject = Constants.is_onladderBase = Constants.is_onladderTop = Constants.isClimbingDown = false;
        Constants.Selected_Level = 0;
        Host.Play(6);
    }

    /// <summary>
    /// Builds a climb trigger with fresh HUD, climb-down and tutorial-hand objects; button and hand
    /// start hidden so the test can see the zone switch them on.
    /// </summary>
    EnableClimbButton Zone(bool isLadder, bool isTop = false)
    {
        var zone = Level.Make("climbZone").AddComponent<EnableClimbButton>();
        zone.is_Ladder = isLadder;
        zone.is_onLadderTop = isTop;
        zone.HudButton = Level.Make("climbButton");
        zone.climbDown = Level.Make("climbDown");
        zone.ladderTutorialHand = Level.Make("tutorialHand");
        zone.HudButton.SetActive(false);
        zone.ladderTutorialHand.SetActive(false);
        return zone;
    }

    void Enter(Component zone) => zone.gameObject.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());

    /// <summary>
    /// Tagged ladder whose two children mark the mount points; with the ladder at (1,0,1) and no
    /// rotation, baseChild lands at world (1,0,0), the position the first test expects after
    /// mounting.
    /// </summary>
    GameObject Ladder(Vector3 position)
    {
        var ladder = Level.Make("ladder", Constants.LadderTag);
        ladder.transform.position = position;
        Level.Make("baseChild", "Untagged", ladder).transform.localPosition = new Vector3(0, 0, -1);
        Level.Make("baseChildTop", "Untagged", ladder).transform.localPosition = new Vector3(0, 3, 1);
        return ladder;
    }

    /// <summary>
    /// Tagged pipe with an EnableClimbDown child holding the mount offsets; its climbDown object
    /// starts hidden so entering the child can be seen to show it.
    /// </summary>
    GameObject Pipe(Vector3 position)
    {
        var pipe = Level.Make("pipe", Constants.PipeTag);
        pipe.transform.position = position;
        var anchor = Level.Make("anchor", "Untagged", pipe);
        anchor.transform.localPosition = new Vector3(0, 0, -2);
        var offsets = anchor.AddComponent<EnableClimbDown>();
        offsets.X_offset = 0.5f;
        offsets.Y_offset = 0.2f;
        offsets.Z_offset = -0.3f;
        offsets.climbDown = Level.Make("climbDown");
        offsets.climbDown.SetActive(false);
        return pipe;
    }

    [Fact]
    public void LadderMountsFromTheBaseAndDismounts()
    {
        Ladder(new Vector3(1, 0, 1));
        var zone = Zone(true);
        Enter(zone);
        Assert.True(zone.HudButton.activeSelf && Constants.is_onladderBase);

        // First call mounts at baseChild's point (1,0,0) facing yaw 0, with agent and joystick jam
        // off and the rigidbody unconstrained.
        level.attacks.startLadderClimbing();
        Assert.Equal(new Vector3(1, 0, 0).ToString(), level.player.transform.position.ToString());
        Assert.Equal(0, level.player.transform.localEulerAngles.y, 3);
        Assert.True(level.playerAnim.GetBool("EnableLadderMovement") && Constants.isladder);
        Assert.False(agent.enabled || level.controller.JamJoystick);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);

        // A second call while on the ladder dismounts: agent and animator bool change at once, but
        // isladder and the constraints change only after the later Play steps.
        level.attacks.startLadderClimbing();
        Assert.True(agent.enabled);
        Assert.False(level.playerAnim.GetBool("EnableLadderMovement"));
        Host.Play(26);
        Assert.False(Constants.isladder);
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, body.constraints);
    }

    [Fact]
    public void LadderFromTheTopAndItsOtherBranches()
    {
        // A top zone leaves is_onladderBase false, and with no ladder tagged yet the climb call
        // leaves the player at the origin.
        Enter(Zone(true, true));
        Assert.False(Constants.is_onladderBase);
        level.attacks.startLadderClimbing();
        Assert.False(Constants.isHangingWithObject);
        Assert.Equal(new Vector3(0, 0, 0).ToString(), level.player.transform.position.ToString());

        // Once a ladder exists at (0,0,1), a top mount uses baseChildTop at world (0,3,2): the
        // expected position keeps its x and z, y stays 0, and LadderDown is raised.
        Ladder(new Vector3(0, 0, 1));
        level.attacks.startLadderClimbing();
        Assert.Equal(new Vector3(0, 0, 2).ToString(), level.player.transform.position.ToString());
        Assert.True(level.playerAnim.GetBool("LadderDown"));
        Host.Play(99);
        Assert.False(level.playerAnim.GetBool("EnableLadderMovement"));
        Host.Play(2);
        Assert.True(level.playerAnim.GetBool("EnableLadderMovement"));

        // With MoveWithLadder negative, entering a base zone shows no button and leaves
        // isHangingWithObject false.
        level.playerAnim.SetFloat("MoveWithLadder", -0.5f);
        var zone = Zone(true);
        Enter(zone);
        Assert.False(zone.HudButton.activeSelf || Constants.isHangingWithObject);
    }

    [Fact]
    public void PipeMountsAtItsOffsetsAndDismounts()
    {
        var pipe = Pipe(new Vector3(5, 0, 0));
        var zone = Zone(false);
        Enter(zone);
        Assert.True(zone.HudButton.activeSelf);
        var offsets = pipe.GetComponentInChildren<EnableClimbDown>();
        Enter(offsets);
        Assert.True(offsets.climbDown.activeSelf);

        // Expected mount point is the pipe's position (5,0,0) plus offsets 0.5, 0.2 and -0.3,
        // giving (5.5,0.2,-0.3); the anchor's own -2 z does not enter it.
        level.attacks.startClimbing();
        Assert.Equal(new Vector3(5.5f, 0.2f, -0.3f).ToString(), level.player.transform.position.ToString());
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, body.constraints);
        Assert.True(level.playerAnim.GetBool("EnablePipeMovement") && Constants.isPipeClimb);
        Assert.False(agent.enabled);
        level.attacks.climbDown();
        Assert.True(body.useGravity);

        // The torch is hidden first so its return after the dismount can be checked.
        level.controller.torch.SetActive(false);
        level.attacks.startClimbing();
        Assert.False(level.playerAnim.GetBool("EnablePipeMovement"));
        Host.Play(26);
        Assert.True(agent.enabled && level.controller.torch.activeSelf);
        Assert.False(Constants.isPipeClimb || Constants.isClimbingDown || body.useGravity);
    }

    [Fact]
    public void PipeClimbsAtOnceWhenHangingAndShowsTheTutorialHandUntilSeen()
    {
        // On the tutorial level the hand shows until the PlayerClimbLadder preference is 1.
        Constants.Selected_Level = Constants.playerLadderClimbTutorial;
        var zone = Zone(false);
        Enter(zone);
        Assert.True(zone.ladderTutorialHand.activeSelf);

        zone.ladderTutorialHand.SetActive(false);
        PlayerPrefs.SetInt("PlayerClimbLadder", 1);
        Enter(zone);
        Assert.False(zone.ladderTutorialHand.activeSelf);

        // With no pipe tagged, startClimbing does not hang the player; once a pipe exists it does.
        level.attacks.startClimbing();
        Assert.False(Constants.isHangingWithObject);
        Pipe(new Vector3(12, 0, 0));
        level.attacks.startClimbing();
        Assert.True(Constants.isHangingWithObject);

        zone.HudButton.SetActive(false);
        // While isClimbingDown is set, entering the zone shows no button and clears
        // isHangingWithObject.
        Constants.isClimbingDown = true;
        Enter(zone);
        Assert.False(zone.HudButton.activeSelf || Constants.isHangingWithObject);
    }
}
