using UnityEngine;

public class StickManEscape : MonoBehaviour
{
    // Spawned where a pickup is collected.
    public GameObject HolyEffect;
}
