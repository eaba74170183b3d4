/*
 * Drives the built level through a scripted run and prints what changes. Main raises the near
 * zombie to 150 health, presses punch four times 0.1 s apart, and sends startMagic and endMagic to
 * the player's components. It then prints both zombies' health, turns on the panda button with an
 * 8-second pandaTime, presses it and reports the panda each second for ten seconds. Play steps
 * 0.02-second frames and logs each change of the Animator's AttackType.
 */
using System;
using UnityEngine;

// The start: plays the host's part for one level. It builds the scene, plays frames, presses the
// buttons and sends the animation events, and prints what changes.
class Program
{
    static Level level;
    static int lastAttackType;

    static void Play(float seconds)
    {
        // The frame count is seconds over 0.02, rounded: 0.1 s gives 5 frames and 3 s gives 150.
        for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++)
        {
            Host.Play(1);
            int attackType = level.playerAnim.GetInteger("AttackType");
            if (attackType != lastAttackType)
                Console.WriteLine($"{Time.time:0.00}s  player AttackType {attackType}");
            lastAttackType = attackType;
        }
    }

    /// <summary>
    /// A destroyed enemy converts to false, so it prints dead instead of throwing.
    /// </summary>
    static string Health(GameObject enemy) => enemy ? enemy.GetComponent<HealthController>().health.ToString() : "dead";

    static void Main()
    {
        level = Level.Build();
        level.nearEnemy.GetComponent<HealthController>().health = 150;
        Console.WriteLine("Level built: player at " + level.player.transform.position + ", zombies at 5 and 30 units with 150 and 100 health");
        Play(0.2f);

        Console.WriteLine("Punch button pressed 4 times");
        for (int i = 0; i < 4; i++)
        {
            level.attacks.startPunching();
            Play(0.1f);
        }
        Play(3);

        Console.WriteLine("Magic move: startMagic, then endMagic");
        level.player.SendMessage("startMagic");
        Play(0.5f);
        level.player.SendMessage("endMagic");
        Console.WriteLine($"Zombies' health: near {Health(level.nearEnemy)}, far {Health(level.farEnemy)}");

        Console.WriteLine("Panda button pressed");
        SpawnPanda.enableLittlePanda = true;
        // EndPanda is then invoked 8 s after the press, inside the ten-second loop.
        level.spawnPanda.pandaTime = 8;
        level.spawnPanda.OnPandaButtonPressed();
        for (int second = 1; second <= 10; second++)
        {
            Play(1);
            var panda = UnityEngine.Object.FindObjectOfType<PandaController>();
            Console.WriteLine(panda == null
                ? $"{Time.time:0.00}s  panda gone, panda button shown: {level.spawnPanda.pandaButton.activeSelf}"
                : $"{Time.time:0.00}s  panda at {panda.transform.position}, target {(panda.currentTarget ? panda.currentTarget.name : "none")}, attacking {panda.isAttacking}");
        }
    }
}
