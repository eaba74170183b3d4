/// <summary>
/// Tag names, level numbers, and the flags and counters the scripts share.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Tags are compared by exact string, so an object given another spelling is not found by tag
    /// lookups such as FindGameObjectWithTag.
    /// </summary>
    public const string TANK3D_TAG_PLAYER = "Player";
    public const string TANK3D_TAG_ENEMY = "Enemy";
    public const string TANK3D_TAG_FAMILY = "Family";
    public const string TANK3D_TAG_HAMMER_Prop = "HammerProp";
    public const string TANK3D_Fire_Extingusher = "FireExtinguisher";
    public const string TANK3D_Water_Hose = "WaterHose";
    public const string TANK3D_CandyStick = "CandyStick";
    public const string TANK3D_magicMove = "MagicMove";
    public const string LadderTag = "Ladder";
    public const string PipeTag = "Pipe";

    /// <summary>
    /// Starts at 0, which matches none of the level constants 1, 2, 3 and 5 below.
    /// </summary>
    public static int Selected_Level = 0;
    public const int fightTutorialLevel = 1;
    public const int playerLadderClimbTutorial = 2;
    public const int MagicMoveTutoral = 3;
    public const int pandaLevel = 5;

    /// <summary>
    /// These counters start at 0 and, being static, are shared by every script; Host.Reset does not
    /// clear them.
    /// </summary>
    public static int tutorial_state = 0;
    public static int tutorialIncremental = 0;
    public static int ladderPipeIncremental = 0;

    /// <summary>
    /// Only AttackEnabled starts true; every other flag in this class starts false.
    /// </summary>
    public static bool AttackEnabled = true;
    public static bool isAttackStart = false;
    public static bool is_attacking = false;
    public static bool isSuperPressedBtn = false;
    /// <summary>
    /// SpawnPanda sets this true when the panda is summoned and false when EndPanda runs.
    /// </summary>
    public static bool isPandaAlive = false;

    public static bool canMoveUp = false;
    public static bool isHangingWithObject = false;
    public static bool isladder = false;
    public static bool is_onladderBase = false;
    public static bool is_onladderTop = false;
    public static bool isPipeClimb = false;
    public static bool isWallClimbing = false;
    public static bool isClimbingDown = false;

    // Purchase state of the paid episodes (indexes 2 and 3): false until a purchase sets it.
    public static bool episode3 = false;
    public static bool episode4 = false;
}
