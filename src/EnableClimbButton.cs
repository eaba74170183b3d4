using UnityEngine;

/// <summary>
/// Trigger zone for a ladder or pipe. Is_Ladder selects which animator parameter and climb start
/// are used.
/// </summary>
public class EnableClimbButton : MonoBehaviour {

    public GameObject HudButton;
    public GameObject climbDown;
    public bool is_Ladder;
    public bool is_onLadderTop;
    public Controller3DExample controller3D;
    public HudScript hud;
    public GameObject ladderTutorialHand;

    bool check = true;

    void Start()
    {
        
    }


    void Update()
    {
       
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            climbDown.SetActive(false);
            if (is_Ladder)
            {
                // An animator value below -0.2 means the player is pushing down, so a hanging
                // player goes straight onto the ladder without the button.
                if (Constants.isHangingWithObject && other.gameObject.GetComponent<Animator>().GetFloat("MoveWithLadder") < -.2f)//check player is going down while hanging
                {
                    //direct start climbing on ladder
                    other.gameObject.GetComponent<AttackAnimationEventReciever>().startLadderClimbing();
                }
                else
                {
                    HudButton.SetActive(true);
                    //changes constant whether the player is on top of ladder or at the base
                    if (!is_onLadderTop)
                        Constants.is_onladderBase = true;
                    else
                        Constants.is_onladderBase = false;
                }
            }
            else
            {
                if (Constants.isHangingWithObject)
                {
                    // A climb-down already in progress also starts the pipe climb, whatever the
                    // stick input is.
                    if (other.gameObject.GetComponent<Animator>().GetFloat("MoveWithPipes") < -.2f || Constants.isClimbingDown) //checks if the player is pressing down i.e negative values on the analogue line
                    {
                        //directly start climbing on the pipe
                        other.gameObject.GetComponent<AttackAnimationEventReciever>().startClimbing();
                        // Returning here also keeps the tutorial hand hidden during a direct
                        // climb.
                        return;
                    }
                    else
                    {
                        HudButton.SetActive(true);
                    }
                }  
                else
                {
                    HudButton.SetActive(true);    
                }
                //checks if we are in the tutorial level and the tutorial UI is not being viewed, it will display tutorial UI for climbing the ladder.
                if ( Constants.Selected_Level == Constants.playerLadderClimbTutorial && PreferenceManager.GetPlayerClimbLadder() == 0)                
                    ladderTutorialHand.SetActive(true);
                
            }            
        }       
    } 

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            HudButton.SetActive(false);
            // Leaving either the top or the base zone clears the base flag.
            Constants.is_onladderBase = false;
            check = true;
        }
    }
}
