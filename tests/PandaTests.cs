/*
 * Test the panda summon: SpawnPanda.OnPandaButtonPressed creates a PandaController that roars,
 * chases enemies near the player, returns and is later removed, after which the button comes back.
 * PandaTutorial and CivilianRun react to the same press and to Constants.isPandaAlive. The
 * constructor resets the static panda flags and runs one Play step so start-up code has run before
 * a press.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PandaTests : SceneTest
{
    readonly Level level;

    public PandaTests()
    {
        level = Level.Build();
        SpawnPanda.enableLittlePanda = true;
        Constants.isPandaAlive = PandaTutorial.isButtonPress = false;
        Host.Play(1);
    }

    /// <summary>
    /// Returns whichever PandaController the scene holds, so a press that spawns nothing returns
    /// the existing one.
    /// </summary>
    PandaController Press()
    {
        level.spawnPanda.OnPandaButtonPressed();
        return Object.FindObjectOfType<PandaController>();
    }

    [Fact]
    public void PandaButtonBringsThePandaAndItsEndGivesTheButtonBack()
    {
        // With pandaTime 3 the panda leaves play after 150 steps, when an iTween-moved particle is
        // found.
        level.spawnPanda.pandaTime = 3;
        var panda = Press();
        Assert.Equal(new Vector3(1, 0, 0).ToString(), panda.transform.position.ToString());
        Assert.True(Constants.isPandaAlive && PandaTutorial.isButtonPress);
        Assert.False(level.spawnPanda.pandaButton.activeSelf);
        Press();
        Assert.Single(Object.FindObjectsOfType<PandaController>());

        Host.Play(150);
        Assert.False(Constants.isPandaAlive || panda.pandaObj.activeSelf);
        var particle = GameObject.FindObjectsOfType<iTween>()[0].transform;
        // At 49 steps later the panda still exists and enableLittlePanda is false; one step more
        // the particle sits at its target (0,1,0) and both objects are destroyed, and the next
        // step restores the flag and the button.
        Host.Play(49);
        Assert.True(panda != null && !SpawnPanda.enableLittlePanda);
        Host.Play(1);
        Assert.Equal(new Vector3(0, 1, 0).ToString(), particle.position.ToString());
        Assert.True(panda == null && particle == null);
        Host.Play(1);
        Assert.True(SpawnPanda.enableLittlePanda && level.spawnPanda.pandaButton.activeSelf);
    }

    [Fact]
    public void PandaChasesTheEnemiesNearThePlayerThenComesBack()
    {
        var second = Level.MakeEnemy("secondZombie", new Vector3(-6, 0, 0));
        var panda = Press();
        // The panda grows past 1.4 scale and roars, then stays at (1,0,0) before taking nearEnemy
        // as its target.
        Host.Play(6);
        Assert.True(panda.transform.localScale.x > 1.4f && panda.pandaAnimator.GetBool("isRoar"));
        Host.Play(92);
        Assert.Equal(new Vector3(1, 0, 0).ToString(), panda.transform.position.ToString());

        Host.Play(4);
        Assert.Equal(level.nearEnemy, panda.currentTarget);
        Host.Play(25);
        Assert.True(panda.isAttacking);
        Host.Play(100);
        Assert.Equal("swish", panda.pandaSwish.clip.name.Substring(0, 5));
        Assert.True(panda.pandaAnimator.GetBool("TriggerAttack1") || panda.pandaAnimator.GetBool("pandaAttack"));

        // Zero health on the target moves it to the second zombie within two steps; once that one
        // is destroyed the panda drops its target and stops 1.9 to 2 units from the player with
        // agent speed 0.
        level.nearEnemy.GetComponent<HealthController>().health = 0;
        Host.Play(2);
        Assert.Equal(second, panda.currentTarget);
        Object.Destroy(second);
        Host.Play(500);
        Assert.True(panda.currentTarget == null);
        float distance = Vector3.Distance(panda.transform.position, level.player.transform.position);
        Assert.InRange(distance, 1.9f, 2f);
        Assert.Equal(0, panda.pandaAgent.speed);
    }

    [Fact]
    public void PandaTutorialHoldsTheLevelUntilThePandaButtonOnce()
    {
        var tutorial = Level.Make("pandaTutorial").AddComponent<PandaTutorial>();
        tutorial.playerController = level.controller;
        tutorial.tutorialText = Level.Make("tutorialText").AddComponent<Text>();
        tutorial.pandaButton = level.spawnPanda.pandaButton;
        tutorial.pandaButtonTutorialHand = Level.Make("hand");
        tutorial.punchButton = Level.Make("punchButton");
        tutorial.buttonList.Add(Level.Make("kickButton"));
        // On this level the tutorial jams the joystick, shows hand and text and hides the other
        // buttons until one panda button press, which stores the tutorial as seen (1) so a later
        // tutorial no longer jams.
        Constants.Selected_Level = Constants.pandaLevel - 1;
        Host.Play(3);
        Assert.True(level.controller.JamJoystick && tutorial.pandaButtonTutorialHand.activeSelf && tutorial.tutorialText.gameObject.activeSelf);
        Assert.False(tutorial.buttonList[0].activeSelf || tutorial.punchButton.activeSelf);

        level.spawnPanda.OnPandaButtonPressed();
        Host.Play(2);
        Assert.False(level.controller.JamJoystick || tutorial.pandaButtonTutorialHand.activeSelf || tutorial.tutorialText.gameObject.activeSelf);
        Assert.True(tutorial.buttonList[0].activeSelf);
        Assert.Equal(1, PreferenceManager.GetPandaTutorial());

        Level.Make("pandaTutorial2").AddComponent<PandaTutorial>().playerController = level.controller;
        Host.Play(3);
        Assert.False(level.controller.JamJoystick);
    }

    /// <summary>
    /// Civilian with the components CivilianRun reads; one Play step lets its start-up run.
    /// </summary>
    CivilianRun Civilian(string name)
    {
        var civilian = Level.Make(name);
        var run = civilian.AddComponent<CivilianRun>();
        run.agent = civilian.AddComponent<NavMeshAgent>();
        run.civilianScript = civilian.AddComponent<CivilianAI>();
        civilian.AddComponent<CivilianPetrol>();
        civilian.AddComponent<Animator>();
        Host.Play(1);
        return run;
    }

    [Fact]
    public void CiviliansRunToACubeOnceThePandaIsAlive()
    {
        // The wanderer is built before any civilianCube exists and the runner after, so only the
        // runner is expected to flee.
        var wanderer = Civilian("wanderer");
        Level.Make("cube", "civilianCube").transform.position = new Vector3(3, 0, 4);
        var runner = Civilian("runner");
        Host.Play(1);
        Assert.True(runner.civilianScript.enabled);

        // isPandaAlive is true for a single step; the runner's switch persists: destination the
        // cube at (3,0,4), speed 2, Translate 1, wander scripts off.
        Constants.isPandaAlive = true;
        Host.Play(1);
        Constants.isPandaAlive = false;
        Assert.False(runner.civilianScript.enabled || runner.GetComponent<CivilianPetrol>().enabled);
        Assert.Equal(new Vector3(3, 0, 4).ToString(), runner.agent.destination.ToString());
        Assert.Equal(2, runner.agent.speed);
        Assert.Equal(1, runner.GetComponent<Animator>().GetFloat("Translate"));
        Assert.True(wanderer.civilianScript.enabled && wanderer.GetComponent<CivilianPetrol>().enabled);
    }
}
