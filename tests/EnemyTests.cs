/*
 * Drive enemy-side trigger scripts by sending OnTriggerEnter, OnTriggerStay and OnTriggerExit
 * messages with a chosen object's collider, then read health, flags and scene objects after a
 * number of Host.Play steps. Each test builds its own objects and sets statics such as
 * Constants.Selected_Level where a script reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    /// <summary>
    /// Calls the receiver's trigger handler by name with the other object's collider, as physics
    /// contact would.
    /// </summary>
    static void Send(Component receiver, string message, GameObject other) =>
        receiver.gameObject.SendMessage(message, other.GetComponent<Collider>());

    [Fact]
    public void DamageZoneHurtsAnEnemyAndNotThePlayer()
    {
        var zone = Level.Make("damageZone").AddComponent<EnemyDamge>();
        var enemy = Level.MakeEnemy("zombie", new Vector3(0, 0, 0));
        var player = Level.Build().player;
        player.AddComponent<HealthController>();
        Host.Play(1);

        // Both enter the same zone, but only the enemy's health drops (to 50) while the player's
        // stays 100.
        Send(zone, "OnTriggerEnter", enemy);
        Send(zone, "OnTriggerEnter", player);

        Assert.Equal(50, enemy.GetComponent<HealthController>().health);
        Assert.Equal(100, player.GetComponent<HealthController>().health);
    }

    [Fact]
    public void KidsFollowThePlayerThreeSecondsAfterStart()
    {
        var player = Level.Build().player;
        var kid = Level.Make("kid");
        kid.transform.position = new Vector3(10, 0, 0);
        kid.AddComponent<NavMeshAgent>().speed = 1;
        var follow = kid.AddComponent<follow_player>();
        Level.Make("kids").AddComponent<EnableKidToFollowPlayer>().followPlayer = new[] { follow };

        // At 148 steps the kid has no target; by 200 it follows the player and, at speed 1, has
        // moved from x 10 to about x 9.
        Host.Play(148);
        Assert.Null(follow.target);
        Host.Play(52);
        Assert.Equal(player.transform, follow.target);
        Assert.Equal(9, kid.transform.position.x, 1);
    }

    [Fact]
    public void FireBurnsAnEnemyUntilItLeaves()
    {
        var fire = Level.Make("fire").AddComponent<EnemyInfire>();
        var enemy = Level.MakeEnemy("zombie", new Vector3(0, 0, 0));
        var health = enemy.GetComponent<HealthController>();
        health.zombieOnFire.SetActive(false);
        Host.Play(1);

        // Entering sets isInFire and shows the burning effect; health then falls over the next 100
        // steps.
        Send(fire, "OnTriggerEnter", enemy);
        Assert.True(health.isInFire && health.zombieOnFire.activeSelf);
        Host.Play(100);
        float burnt = health.health;
        Assert.True(burnt < 100);

        // After exit, health stays at the value read before, so burning stops with the exit.
        Send(fire, "OnTriggerExit", enemy);
        Host.Play(100);
        Assert.False(health.isInFire || health.zombieOnFire.activeSelf);
        Assert.Equal(burnt, health.health);
    }

    [Fact]
    public void FireEndsRevivalUnderTwentyAndLightsTents()
    {
        // With inWater set, a revivable enemy at 19 health is destroyed while one at 20 survives
        // above 10 with no fire effect, and a tentOnFire-tagged object gets its BoneFire child
        // switched on.
        var fire = Level.Make("water").AddComponent<EnemyInfire>();
        fire.inWater = true;
        var weak = Level.MakeEnemy("weak", new Vector3(0, 0, 0));
        var strong = Level.MakeEnemy("strong", new Vector3(1, 0, 0));
        weak.GetComponent<HealthController>().health = 19;
        strong.GetComponent<HealthController>().health = 20;
        foreach (var enemy in new[] { weak, strong })
        {
            enemy.GetComponent<HealthController>().is_relive_enemy = true;
            enemy.GetComponent<HealthController>().zombieOnFire.SetActive(false);
        }
        var tent = Level.Make("tent", "tentOnFire");
        tent.AddComponent<BoxCollider>();
        var boneFire = Level.Make("BoneFire", "Untagged", tent);
        boneFire.SetActive(false);
        Host.Play(1);

        foreach (var other in new[] { weak, strong, tent })
            Send(fire, "OnTriggerEnter", other);
        Assert.True(boneFire.activeSelf);
        Assert.False(strong.GetComponent<HealthController>().zombieOnFire.activeSelf);
        Host.Play(200);
        Assert.True(weak == null);
        Assert.True(strong.GetComponent<HealthController>().health > 10);
    }

    [Fact]
    public void GroundFireTrapFiresOnceOnLevelSeventeen()
    {
        var level = Level.Build();
        var ai = level.nearEnemy.GetComponent<AIController>();
        // On level 0 the trap turns itself off at start; on level 17 it stays active.
        Constants.Selected_Level = 0;
        var otherLevelTrap = Level.Make("otherGroundFire").AddComponent<LitFire>();
        Host.Play(1);
        Assert.False(otherLevelTrap.gameObject.activeSelf);

        Constants.Selected_Level = 17;
        var trap = Level.Make("groundFire").AddComponent<LitFire>();
        trap.gameObject.AddComponent<BoxCollider>();
        trap.parent = Level.Make("fire");
        trap.parent.SetActive(false);
        Host.Play(1);
        Assert.True(trap.gameObject.activeSelf);

        // The first touch disables the trap's collider so it fires once; the fire parent and enemy
        // alert follow only between 98 and 100 steps later, with runThreshold set to 100.
        Send(trap, "OnTriggerEnter", level.player);
        Assert.False(trap.GetComponent<Collider>().enabled);
        Assert.True(level.playerAnim.GetBool("lightGroundFire"));
        Host.Play(98);
        Assert.False(trap.parent.activeSelf || ai.isAlert);
        Host.Play(2);
        Assert.True(trap.parent.activeSelf && ai.isAlert && ai.isNeedToChase);
        Assert.Equal(100, ai.runThreshold);
    }

    [Fact]
    public void SinkIsHeldWhileThePlayerIsInside()
    {
        var controller = Level.Build().controller;
        var sink = Level.Make("sink").AddComponent<Disassamble_Sink>();
        // Stay and exit toggle is_sink_in_hand, and stay records the sink as the object to hide.
        Send(sink, "OnTriggerStay", controller.gameObject);
        Assert.True(controller.is_sink_in_hand);
        Assert.Equal(sink.gameObject, controller.sinktohide);
        Send(sink, "OnTriggerExit", controller.gameObject);
        Assert.False(controller.is_sink_in_hand);
    }
}
