using UnityEngine;

/// <summary>
/// The player's controller, with the state the other scripts read and set on it.
/// </summary>
public class Controller3DExample : MonoBehaviour
{
    public bool is_sink_in_hand;
    public GameObject sinktohide;
    public bool JamJoystick;
    public Animator playerAnim;
    public GameObject torch;
    public float fireExtinguisherCapacity;
    public float maxFireExtinguisherCapacity = 100;

    public void setFireExtinguisherCapacity()
    {
        fireExtinguisherCapacity = maxFireExtinguisherCapacity;
    }

    // Shows the torch again after a climb.
    public void enableTorchModule()
    {
        torch.SetActive(true);
    }
}
