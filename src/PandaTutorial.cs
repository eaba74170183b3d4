/*
 * Runs a one-time panda tutorial on the level before Constants.pandaLevel when PreferenceManager
 * reports it unfinished. The coroutine locks the joystick, shows the panda button with its hand
 * pointer and a prompt, and hides every object in buttonList. It then waits until the static
 * isButtonPress becomes true, undoes those changes and records completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PandaTutorial : MonoBehaviour
{

    public Controller3DExample playerController;
    public Text tutorialText;
    public static bool isButtonPress = false;
    public GameObject pandaButton;
    public GameObject pandaButtonTutorialHand;
    public List<GameObject> buttonList;
    public GameObject punchButton;
    // Use this for initialization
    void Start()
    {
        if (Constants.Selected_Level == Constants.pandaLevel - 1 && PreferenceManager.GetPandaTutorial() == 0)
        {
            StartCoroutine(StartTutorial());
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateButtonsStatus(bool status)
    {
        foreach (GameObject item in buttonList)
        {
            Debug.LogError(item.name);
            item.SetActive(status);
            
        }
    }

    public IEnumerator StartTutorial()
    {
        yield return new WaitForEndOfFrame();
        playerController.JamJoystick = true;
        pandaButton.SetActive(true);
        pandaButtonTutorialHand.SetActive(true);
        UpdateButtonsStatus(false);
        tutorialText.text = "Press button to spawn Panda for help";
        tutorialText.gameObject.SetActive(true);

        // Nothing in this class sets isButtonPress, so the loop polls it once per frame;
        // punchButton is hidden on each pass and is not shown again afterwards.
        while (!isButtonPress)
        {
            punchButton.SetActive(false);
            yield return new WaitForEndOfFrame();
        }

        tutorialText.text = " ";
        tutorialText.gameObject.SetActive(false);
        playerController.JamJoystick = false;
        pandaButtonTutorialHand.SetActive(false);
        UpdateButtonsStatus(true);
        PreferenceManager.SetPandaTutorial();
    }
}
