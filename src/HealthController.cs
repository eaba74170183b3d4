using System.Collections;
using UnityEngine;

/// <summary>
/// A character's health. At 0 it dies and its object is destroyed, unless it is a reviving enemy,
/// which gets up again with its health back. While in fire it keeps losing health.
/// </summary>
public class HealthController : MonoBehaviour
{
    public float health = 100;
    public bool is_relive_enemy;
    public bool isInFire;
    public bool startFire;
    public GameObject zombieOnFire;
    public float fireDamage = 5;
    float fullHealth;

    void Start()
    {
        fullHealth = health;
    }

    public void getHitWithDamage(float damage, int hitType, bool showHit)
    {
        health -= damage;
        if (health > 0)
        {
            return;
        }
        if (is_relive_enemy)
        {
            health = fullHealth;
        }
        else
        {
            health = 0;
            Destroy(gameObject);
        }
    }

    public void isInFireDamage()
    {
        StartCoroutine(Burn());
    }

    // Loses fireDamage each second while burning; the flames go out when the burning ends.
    IEnumerator Burn()
    {
        while (isInFire)
        {
            getHitWithDamage(fireDamage, 0, false);
            yield return new WaitForSeconds(1);
        }
        zombieOnFire.SetActive(false);
    }
}
