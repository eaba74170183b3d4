using UnityEngine;

public class tutorialScripts : MonoBehaviour
{
    // Raised once the fight tutorial's combo has been pressed.
    public static bool comboTutorial = false;
}
