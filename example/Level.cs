/*
 * Builds one playable level in code and returns a Level that keeps the objects a caller needs to
 * drive and inspect it. Build first makes the player, whose controller shares its Animator, with
 * six hand items and the attack receiver's buttons, weapons and combo parts. It then adds two
 * tagged enemies, a panda prefab reached through a SpawnPanda on a HUD object, and a four-entry
 * episode table. Make and MakeEnemy are the shared helpers. Objects passed to Host.Prefab stay out
 * of the scene, and only their Instantiate copies take part in frames.
 */
using Opsive.ThirdPersonController;
using UnityEngine;

/// <summary>
/// One level as its scene would hold it: the player with what his scripts use, two enemies, the
/// panda button with its panda prefab, and the episode table. The start and the tests play it.
/// </summary>
public class Level
{
    public GameObject player;
    public AttackAnimationEventReciever attacks;
    public Controller3DExample controller;
    public Animator playerAnim;
    /// <summary>
    /// Six slots, filled by Build in the order of its items array: 0 fire extinguisher, 1 hose, 2
    /// hammer, 3 candy stick, 4 punch, 5 magic move.
    /// </summary>
    public GameObject[] handItems = new GameObject[6];
    public GameObject nearEnemy, farEnemy;
    public SpawnPanda spawnPanda;

    /// <summary>
    /// Creates a named object with the given tag; a null parent leaves it at the root, and its
    /// local position starts at zero.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent == null ? null : parent.transform;
        return gameObject;
    }

    /// <summary>
    /// Each enemy gets the enemy tag, a collider, an AIController and a HealthController at its
    /// default health of 100, with a child flames object as its fire effect.
    /// </summary>
    public static GameObject MakeEnemy(string name, Vector3 position)
    {
        var enemy = Make(name, Constants.TANK3D_TAG_ENEMY);
        enemy.transform.position = position;
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<AIController>();
        enemy.AddComponent<HealthController>().zombieOnFire = Make("flames", "Untagged", enemy);
        return enemy;
    }

    /// <summary>
    /// The collider starts disabled; WeaponCollisionCheck.enableCollider and disableCollider switch
    /// it for an attack window.
    /// </summary>
    static WeaponCollisionCheck Weapon(string name, GameObject parent)
    {
        var weapon = Make(name, "Untagged", parent);
        weapon.AddComponent<BoxCollider>().enabled = false;
        return weapon.AddComponent<WeaponCollisionCheck>();
    }

    public static Level Build()
    {
        var level = new Level();
        var player = level.player = Make("player_character", Constants.TANK3D_TAG_PLAYER);
        level.playerAnim = player.AddComponent<Animator>();
        // Speed 2 moves the player 2 units a second toward a set destination, 0.04 units in a
        // 0.02-second frame.
        player.AddComponent<NavMeshAgent>().speed = 2;
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        player.AddComponent<BoxCollider>();
        level.controller = player.AddComponent<Controller3DExample>();
        // The controller gets the same Animator that level.playerAnim holds, so a parameter set
        // through one is read through the other.
        level.controller.playerAnim = level.playerAnim;
        level.controller.torch = Make("torch", "Untagged", player);
        // HolyEffect is a prefab, so it is outside the scene and is not found by tag or type
        // searches.
        player.AddComponent<StickManEscape>().HolyEffect = Host.Prefab(Make("holyEffect"));
        var abilities = Make("abilities", "Untagged", player);
        // Three abilities live on one child object, and the Punch is the last, at index 2.
        player.AddComponent<RigidbodyCharacterController>().Abilities = new Ability[]
        {
            abilities.AddComponent<Ability>(), abilities.AddComponent<Ability>(), abilities.AddComponent<Punch>()
        };

        var attacks = level.attacks = player.AddComponent<AttackAnimationEventReciever>();
        string[] items = { "fireExtinguisher", "hose", "hammer", "candyStick", "punch", "magicMove" };
        for (int i = 0; i < items.Length; i++)
        {
            level.handItems[i] = Make(items[i], "Untagged", player);
            // Only the slot whose index equals the punch member of playerComponents starts active;
            // every other hand item starts hidden.
            level.handItems[i].SetActive(i == (int)AttackAnimationEventReciever.playerComponents.punch);
            // Indexes 0 and 1, the fire extinguisher and the hose, each get a child tagged
            // waterSpray with a particle system and a disabled collider.
            if (i < 2)
            {
                var spray = Make("spray", "waterSpray", level.handItems[i]);
                spray.AddComponent<ParticleSystem>();
                spray.AddComponent<BoxCollider>().enabled = false;
            }
        }
        attacks.playerHandComponents = level.handItems;
        attacks.FireExtingusher = level.handItems[0];
        attacks.Hammer = level.handItems[2];
        attacks.CandyStick = level.handItems[3];
        attacks.FireExtingusherButton = Make("fireExtinguisherButton");
        attacks.HammerButton = Make("hammerButton");
        attacks.SuperMoveButton = Make("superMoveButton");
        attacks.magicMoveButton = Make("magicMoveButton");
        // All four attack buttons start hidden.
        foreach (var button in new[] { attacks.FireExtingusherButton, attacks.HammerButton, attacks.SuperMoveButton, attacks.magicMoveButton })
            button.SetActive(false);
        attacks.SuperMoveObject = Make("superMove", "Untagged", player);
        attacks.SuperMoveObject.SetActive(false);
        attacks.Axe = Make("axe", "Untagged", player);
        attacks.Axe.AddComponent<BoxCollider>();
        // These are three more AudioSources besides the one added earlier;
        // GetComponent<AudioSource> on the player returns that first one.
        attacks.swingSound = player.AddComponent<AudioSource>();
        attacks.fire_clear_sound = player.AddComponent<AudioSource>();
        attacks.swishAudioSource = player.AddComponent<AudioSource>();
        attacks.collectsound = new AudioClip { name = "collect" };
        attacks.weapon = Weapon("fist", player);
        attacks.punch2Weapon = Weapon("fist2", player);
        attacks.LegWeapon = Weapon("leg", player);
        attacks.comboPartice = Make("comboParticle", "Untagged", player);
        attacks.comboNumberPos = Make("comboNumberPos", "Untagged", player);
        // Two units above the player, since a child's local position adds to its parent's
        // position.
        attacks.comboNumberPos.transform.localPosition = new Vector3(0, 2, 0);
        var comboNumber = attacks.comboNumberPrefab = Host.Prefab(Make("comboNumber"));
        comboNumber.AddComponent<ParticleSystem>();
        comboNumber.AddComponent<Renderer>();
        comboNumber.AddComponent<DestroyCombo>();
        attacks.comboParticleMaterial = new Material[5];
        for (int i = 0; i < 5; i++)
            attacks.comboParticleMaterial[i] = new Material { name = "combo" + i };

        // The player stays at the origin, so the near zombie is 5 units away and the far one 30.
        level.nearEnemy = MakeEnemy("nearZombie", new Vector3(5, 0, 0));
        level.farEnemy = MakeEnemy("farZombie", new Vector3(30, 0, 0));

        var pandaThrowPos = Make("pandaThrowPos", "pandaThrowPos", player);
        pandaThrowPos.transform.localPosition = new Vector3(0, 1, 0);
        // SpawnPanda instantiates this prefab, and the copy's component fields that point into the
        // prefab are rewired to the copy's own parts.
        var panda = Host.Prefab(Make("panda"));
        var pandaController = panda.AddComponent<PandaController>();
        pandaController.pandaAgent = panda.AddComponent<NavMeshAgent>();
        pandaController.pandaAnimator = panda.AddComponent<Animator>();
        pandaController.pandaGrowl = panda.AddComponent<AudioSource>();
        pandaController.pandaSwish = panda.AddComponent<AudioSource>();
        pandaController.pandaGrowlClip = new AudioClip { name = "growl", length = 1 };
        pandaController.pandaObj = Make("pandaModel", "Untagged", panda);
        pandaController.pandaThrowParticle = Host.Prefab(Make("pandaThrowParticle"));
        // The hud object is in the scene, so SpawnPanda's Update runs each frame and shows
        // pandaButton only while enableLittlePanda is true.
        level.spawnPanda = Make("hud").AddComponent<SpawnPanda>();
        level.spawnPanda.pandaPrefab = panda;
        level.spawnPanda.pandaButton = Make("pandaButton");

        var episodes = Make("episodes").AddComponent<Sniper3dEpisodeInfo>();
        // Four episodes: LevelToUnlockEpisode is 0, 10, 20 and 30, and entries 2 and 3 need an
        // in-app purchase; each has ten level slots left at their default value.
        episodes._EpisodeData = new Sniper3dEpisodeInfo.EpisodeData[4];
        for (int i = 0; i < 4; i++)
        {
            episodes._EpisodeData[i] = new Sniper3dEpisodeInfo.EpisodeData
            {
                LevelToUnlockEpisode = i * 10, isInAppRequired = i >= 2, _LevelData = new LevelInfo[10]
            };
        }
        return level;
    }
}
