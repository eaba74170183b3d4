using UnityEngine;

/// <summary>
/// An enemy's controller, with the state the other scripts set on it.
/// </summary>
public class AIController : MonoBehaviour
{
    public float runThreshold;
    public bool isNeedToChase;
    public bool isAlert;
}
