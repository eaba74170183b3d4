// Stand-in for Opsive's third-person controller package: the character controller with its
// abilities, and an ability that StartAbility makes active.
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public class RigidbodyCharacterController : MonoBehaviour
    {
        public Ability[] Abilities;
    }

    public class Ability : MonoBehaviour
    {
        public bool IsActive { get; private set; }

        public void StartAbility() { IsActive = true; }
    }
}
