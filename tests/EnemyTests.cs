using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    [Fact]
    public void DamageZoneHurtsAnEnemyAndNotThePlayer()
    {
        var zone = Level.Make("damageZone").AddComponent<EnemyDamge>();
        var enemy = Level.MakeEnemy("zombie", new Vector3(0, 0, 0));
        var player = Level.Build().player;
        player.AddComponent<HealthController>();
        Host.Play(1);

        zone.gameObject.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
        zone.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());

        Assert.Equal(50, enemy.GetComponent<HealthController>().health);
        Assert.Equal(100, player.GetComponent<HealthController>().health);
    }
}
