/*
 * Exercise the player's attack component and pickup triggers on a Level.Build scene. Pickups
 * arrive as OnTriggerEnter messages to the player; attack and animation events are called directly
 * or by SendMessage, and results are read from Animator parameters, hand items, weapons and
 * Constants statics. The constructor resets level, tutorial state and the static combo counters on
 * AttackAnimationEventReciever, then runs six Play steps, since those values are shared across
 * tests. Several checks bracket a delayed change between two Play counts to pin its timing.
 */
using System.Collections.Generic;
using System.Linq;
using Opsive.ThirdPersonController;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    readonly Level level;

    public PlayerTests()
    {
        level = Level.Build();
        Constants.Selected_Level = 0;
        Constants.tutorial_state = 0;
        AttackAnimationEventReciever.checkPlayerHasClick = false;
        AttackAnimationEventReciever.playerClickCount = 0;
        AttackAnimationEventReciever.timerToStopCombo = 2;
        Host.Play(6);
    }

    /// <summary>
    /// Creates an object named and tagged with the pickup tag, gives it an audio source and box
    /// collider, and sends that collider to the player's OnTriggerEnter.
    /// </summary>
    GameObject Touch(string tag)
    {
        var pickup = Level.Make(tag, tag);
        pickup.AddComponent<AudioSource>();
        level.player.SendMessage("OnTriggerEnter", pickup.AddComponent<BoxCollider>());
        return pickup;
    }

    /// <summary>
    /// Counts instantiated holy effects by Unity's (Clone) name suffix; five pickups in the first
    /// test yield five, and none appear when the player is untagged.
    /// </summary>
    int HolyEffects() => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "holyEffect(Clone)");

    [Fact]
    public void PickupsEquipThePlayer()
    {
        // The hammer plays its pickup sound, arms the hammer and its button and sets the idle pose
        // to 1; the pickup itself hides only after 25 steps.
        var hammer = Touch(Constants.TANK3D_TAG_HAMMER_Prop);
        Assert.True(hammer.GetComponent<AudioSource>().isPlaying);
        Assert.True(level.attacks.Hammer.activeSelf && level.attacks.HammerButton.activeSelf);
        Assert.Equal(1, level.playerAnim.GetFloat("IdelEmptyHandorNot"));
        Host.Play(25);
        Assert.False(hammer.activeSelf);

        // The extinguisher hides at once, sets tutorial_state to 1 and capacity to 100, and puts
        // the hammer away with the idle pose back at 0.
        var extinguisher = Touch(Constants.TANK3D_Fire_Extingusher);
        Assert.False(extinguisher.activeSelf);
        Assert.Equal(1, Constants.tutorial_state);
        Assert.Equal(100, level.controller.fireExtinguisherCapacity);
        Assert.True(level.attacks.FireExtingusherButton.activeSelf);
        Assert.False(level.attacks.Hammer.activeSelf);
        Assert.Equal(0, level.playerAnim.GetFloat("IdelEmptyHandorNot"));

        Assert.False(Touch(Constants.TANK3D_Water_Hose).activeSelf);
        Touch(Constants.TANK3D_CandyStick);
        Assert.True(level.attacks.SuperMoveButton.activeSelf);
        var magic = Touch(Constants.TANK3D_magicMove);
        Assert.True(level.attacks.magicMoveButton.activeSelf);
        // The magic pickup is destroyed rather than hidden.
        Assert.True(magic == null);
        Assert.Equal(5, HolyEffects());
    }

    [Fact]
    public void PickupsIgnoreAnObjectNotTaggedPlayer()
    {
        // Pickups react only to a player-tagged object, so untagging leaves everything unequipped,
        // the sound silent and no effects.
        level.player.tag = "Untagged";
        var hammer = Touch(Constants.TANK3D_TAG_HAMMER_Prop);
        var magic = Touch(Constants.TANK3D_magicMove);

        Assert.False(level.attacks.Hammer.activeSelf || level.attacks.HammerButton.activeSelf);
        Assert.False(hammer.GetComponent<AudioSource>().isPlaying);
        Assert.True(magic != null && magic.activeSelf);
        Assert.Equal(0, HolyEffects());
    }

    [Fact]
    public void HandItemsAndSprays()
    {
        // Index 2 of the six hand items is the only one left active.
        level.attacks.enableComponent(2);
        Assert.Equal(new[] { false, false, true, false, false, false }, level.handItems.Select(i => i.activeSelf));

        var extinguisherSpray = level.handItems[0].GetComponentInChildren<ParticleSystem>();
        level.attacks.enable_fire_exting_E();
        Assert.True(extinguisherSpray.isPlaying && extinguisherSpray.GetComponent<Collider>().enabled);
        Assert.True(level.attacks.fire_clear_sound.isPlaying);
        // The extinguisher is forced active so its delayed hiding can be timed: still shown after
        // 25 steps, gone by 31.
        level.handItems[0].SetActive(true);
        level.attacks.disable_fire_exting_E();
        Assert.False(level.attacks.fire_clear_sound.isPlaying);
        Host.Play(25);
        Assert.True(level.handItems[0].activeSelf);
        Host.Play(6);
        Assert.False(level.handItems[0].activeSelf);

        var hoseSpray = level.handItems[1].GetComponentInChildren<ParticleSystem>();
        level.player.SendMessage("enable_fire_hose_E");
        Assert.True(hoseSpray.isPlaying && hoseSpray.GetComponent<Collider>().enabled);
        // Unlike the extinguisher, the hose spray stops and disables its collider at once.
        level.attacks.disable_fire_hose_E();
        Assert.False(hoseSpray.isPlaying || hoseSpray.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void AttackWindowsOpenAndCloseTheHitBoxes()
    {
        var attacks = level.attacks;
        // Opening all three windows leaves AttackEnabled false until changeAttackState; AttackType
        // 4 comes from the kick, the last call.
        attacks.OnWeaponAttackStart();
        attacks.OnPunch2AttackStart();
        attacks.startKicking();
        Assert.False(Constants.AttackEnabled);
        Assert.True(Constants.isAttackStart);
        Assert.Equal(4, level.playerAnim.GetInteger("AttackType"));
        foreach (var weapon in new[] { attacks.weapon, attacks.punch2Weapon, attacks.LegWeapon })
            Assert.True(weapon.canHit && weapon.GetComponent<Collider>().enabled);

        level.player.SendMessage("changeAttackState");
        Assert.True(Constants.AttackEnabled);
        // EndCombo closes every hit box and clears isAttackStart and Attacking.
        attacks.EndCombo();
        Assert.False(Constants.isAttackStart || level.playerAnim.GetBool("Attacking"));
        foreach (var weapon in new[] { attacks.weapon, attacks.punch2Weapon, attacks.LegWeapon })
            Assert.False(weapon.canHit || weapon.GetComponent<Collider>().enabled);

        // Down defense turns the weapon's collider off and its end turns it back on.
        level.player.SendMessage("OnDownDefenseStart");
        Assert.True(attacks.weapon.isDownAnim && !attacks.weapon.GetComponent<Collider>().enabled);
        level.player.SendMessage("OnDownDefenseEnd");
        Assert.False(attacks.weapon.isDownAnim || !attacks.weapon.GetComponent<Collider>().enabled);

        // A single weapon window re-enables attacks on its own between 145 and 151 steps.
        attacks.OnWeaponAttackStart();
        Host.Play(145);
        Assert.False(Constants.AttackEnabled);
        Host.Play(6);
        Assert.True(Constants.AttackEnabled);

        // Afterwards the weapon reference compares equal to null, as a destroyed Unity object
        // does.
        attacks.disableWeaponObject();
        Assert.True(attacks.weapon == null);
    }

    [Fact]
    public void SneakKickAndEnemyAttackWindows()
    {
        // In sneak mode a kick sets AttackType 150 instead of the normal kick value.
        level.playerAnim.SetFloat("SneakMode", 1);
        level.attacks.startKicking();
        Assert.Equal(150, level.playerAnim.GetInteger("AttackType"));

        Constants.isAttackStart = false;
        // With isPlayer false the windows mark the weapons as enemy attacks and leave
        // isAttackStart unset; EndCombo clears those marks.
        level.attacks.isPlayer = false;
        level.attacks.OnWeaponAttackStart();
        level.attacks.OnKickAttackStart();
        Assert.True(level.attacks.weapon.isEnemyAttack && level.attacks.LegWeapon.isEnemyAttack);
        Assert.False(Constants.isAttackStart);
        level.attacks.EndCombo();
        Assert.False(level.attacks.weapon.isEnemyAttack || level.attacks.LegWeapon.isEnemyAttack);
    }

    /// <summary>
    /// Samples AttackType before each Play step and keeps a value only when it differs from the
    /// last kept one, so a held value counts once while a value returning after another is kept
    /// again.
    /// </summary>
    List<int> PlayAttackTypes(int frames)
    {
        var played = new List<int>();
        for (int i = 0; i < frames; i++)
        {
            int attackType = level.playerAnim.GetInteger("AttackType");
            if (played.Count == 0 || played[played.Count - 1] != attackType)
                played.Add(attackType);
            Host.Play(1);
        }
        return played;
    }

    [Fact]
    public void PunchComboPlaysOneHitEachPressThenStartsOver()
    {
        // Four presses queue the combo, but only one TransitionMove number appears at first.
        for (int i = 0; i < 4; i++)
            level.attacks.startPunching();
        var numbers = Object.FindObjectsOfType<TransitionMove>();
        Assert.Single(numbers);
        Vector3 start = numbers[0].transform.position;

        // The first 30 steps show only hit 11 while the number rises one unit; the next 70 play
        // 12, 13 and 14 with the combo particle on and four numbers present.
        Assert.Equal(new[] { 11 }, PlayAttackTypes(30));
        Assert.Equal(start.y + 1, numbers[0].transform.position.y, 3);
        Assert.False(level.attacks.comboPartice.activeSelf);
        Assert.Equal(new[] { 12, 13, 14 }, PlayAttackTypes(70));
        Assert.True(level.attacks.comboPartice.activeSelf);
        Assert.Equal(4, Object.FindObjectsOfType<TransitionMove>().Length);
        Assert.Equal("swish", level.attacks.swishAudioSource.clip.name.Substring(0, 5));

        // After 110 more steps the numbers are gone, the click flag is clear and a new press
        // starts again at 11.
        Host.Play(110);
        Assert.Empty(Object.FindObjectsOfType<TransitionMove>());
        Assert.False(AttackAnimationEventReciever.checkPlayerHasClick);
        level.attacks.startPunching();
        Assert.Equal(11, level.playerAnim.GetInteger("AttackType"));
    }

    [Fact]
    public void FightTutorialRaisesTheComboFlagAfterThreePresses()
    {
        Constants.Selected_Level = Constants.fightTutorialLevel;
        // With tutorialIncremental 3 the flag rises on the third press and not before.
        Constants.tutorialIncremental = 3;
        tutorialScripts.comboTutorial = false;
        level.attacks.startPunching();
        level.attacks.startPunching();
        Assert.False(tutorialScripts.comboTutorial);
        level.attacks.startPunching();
        Assert.True(tutorialScripts.comboTutorial);
    }

    [Fact]
    public void MagicMoveHitsEnemiesWithinRange()
    {
        // The near enemy drops from 150 to 50 while the far one keeps 100; hand items 5 and 4 swap
        // for the move and back after it.
        level.nearEnemy.GetComponent<HealthController>().health = 150;
        level.attacks.magicMoveButton.SetActive(true);
        level.player.SendMessage("startMagic");
        Assert.True(level.handItems[5].activeSelf && !level.handItems[4].activeSelf);
        Assert.True(level.playerAnim.GetBool("MagicMoveT"));

        level.player.SendMessage("endMagic");
        Assert.Equal(50, level.nearEnemy.GetComponent<HealthController>().health);
        Assert.Equal(100, level.farEnemy.GetComponent<HealthController>().health);
        Assert.True(level.handItems[4].activeSelf && !level.handItems[5].activeSelf);
        Assert.False(level.attacks.magicMoveButton.activeSelf);
    }

    [Fact]
    public void SuperMoveShowsItsObjectUntilDisabled()
    {
        Constants.Selected_Level = Constants.MagicMoveTutoral;
        Constants.isSuperPressedBtn = false;
        level.attacks.startSuperMove();
        Assert.True(Constants.isSuperPressedBtn && level.attacks.SuperMoveObject.activeSelf);
        Assert.True(level.playerAnim.GetBool("StartSuperMove"));

        // The super move object stays 24 steps after disabling and is gone by 26.
        level.attacks.DisableSuperMoveObject();
        Host.Play(24);
        Assert.True(level.attacks.SuperMoveObject.activeSelf);
        Host.Play(2);
        Assert.False(level.attacks.SuperMoveObject.activeSelf);
    }

    [Fact]
    public void OtherPlayerActions()
    {
        // This girl is animated through a child Animator; the second family object's own Animator
        // gets no InHand.
        var girl = Touch(Constants.TANK3D_TAG_FAMILY);
        var girlAnim = Level.Make("girlModel", "Untagged", girl).AddComponent<Animator>();
        var secondGirlAnim = Touch(Constants.TANK3D_TAG_FAMILY).AddComponent<Animator>();
        level.attacks.TimeToPickGirl();
        level.player.SendMessage("BentDownDone");
        Assert.True(level.playerAnim.GetBool("BentDown") && girlAnim.GetBool("InHand"));
        Assert.False(secondGirlAnim.GetBool("InHand"));
        // The agent is turned off first so MakeGripForFamily can be seen to turn it back on.
        level.player.GetComponent<NavMeshAgent>().enabled = false;
        level.player.SendMessage("MakeGripForFamily");
        Assert.True(level.playerAnim.GetBool("isFamilyCarried") && level.player.GetComponent<NavMeshAgent>().enabled);

        // jump is still set after 49 steps and cleared by 51.
        level.attacks.JumpInJeep();
        Host.Play(49);
        Assert.True(level.playerAnim.GetBool("jump"));
        Host.Play(2);
        Assert.False(level.playerAnim.GetBool("jump"));

        level.attacks.PlayerLeverPullAnim();
        Assert.True(level.playerAnim.GetBool("LeverPull"));
        level.attacks.DisableLeverAnim();
        Assert.False(level.playerAnim.GetBool("LeverPull"));

        level.attacks.useAxe();
        Assert.True(level.attacks.Axe.activeSelf && level.attacks.Axe.GetComponent<BoxCollider>().enabled);
        Assert.True(level.playerAnim.GetBool("treeCut"));
        level.attacks.endAxe();
        Assert.False(level.attacks.Axe.activeSelf || level.attacks.Axe.GetComponent<BoxCollider>().enabled);

        // punch_final activates the third ability and leaves the first two inactive.
        level.attacks.punch_final();
        var abilities = level.player.GetComponent<RigidbodyCharacterController>().Abilities;
        Assert.True(abilities[2].IsActive);
        Assert.False(abilities[0].IsActive || abilities[1].IsActive);
    }
}
