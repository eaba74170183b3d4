using UnityEngine;

/// <summary>
/// A weapon's hit box: its collider is switched on for an attack window.
/// </summary>
public class WeaponCollisionCheck : MonoBehaviour
{
    public bool canHit;
    public bool isPlayer;
    public bool isEnemyAttack;
    public bool isDownAnim;

    public void SetIsPlayer(bool value)
    {
        isPlayer = value;
    }

    public void setEnemyAttack(bool value)
    {
        isEnemyAttack = value;
    }

    public void SetIsDownAnim(bool value)
    {
        isDownAnim = value;
    }

    public void enableCollider()
    {
        GetComponent<Collider>().enabled = true;
    }

    public void disableCollider()
    {
        GetComponent<Collider>().enabled = false;
    }
}
