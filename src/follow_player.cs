using UnityEngine;

/// <summary>
/// Walks its NavMeshAgent toward the target once one is set.
/// </summary>
public class follow_player : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target != null)
        {
            GetComponent<NavMeshAgent>().SetDestination(target.position);
        }
    }
}
