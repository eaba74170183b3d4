using UnityEngine;

/// <summary>
/// Moves its object from `from` to `to` over `duration` seconds; once where oneTime, else again and
/// again.
/// </summary>
public class TransitionMove : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration;
    public bool oneTime;
    float elapsed;

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, elapsed / duration);
        if (elapsed >= duration)
        {
            if (oneTime)
                enabled = false;
            else
                elapsed = 0;
        }
    }
}
