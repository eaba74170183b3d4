using Opsive.ThirdPersonController;

/// <summary>
/// The character's punch ability.
/// </summary>
public class Punch : Ability
{
}
