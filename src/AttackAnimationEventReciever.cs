/*
 * Drives a character's animation events, pickups and climbing by switching Animator parameters,
 * hand-held props, weapon colliders and static flags on Constants. Props arrive through
 * OnTriggerEnter, which shows the matching hand object or button and spawns an effect. Attacks
 * pair a start method that turns on a WeaponCollisionCheck collider with an end method that turns
 * it off. The punch combo counts presses in static fields, queues them in registerClinkCount, and
 * PlayRegisterAnimation plays the queue while ClickCounter's timer runs. Ladder and pipe climbing
 * flip Constants.isHangingWithObject, snap to the nearest tagged object and restore physics after
 * a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Opsive.ThirdPersonController;
using UnityEngine;

/// <summary>
/// isPlayer decides whether attack events mark enemy attacks on the weapon checks or set the
/// player's Constants.isAttackStart flag, so one class serves both sides.
/// </summary>
public class AttackAnimationEventReciever : MonoBehaviour
{
    /// <summary>
    /// Radius in world units for endMagic; the test is &lt;=, so an enemy exactly 20 units away is
    /// still hit.
    /// </summary>
    public int magic_range = 20;
    /// <summary>
    /// Static countdown in half-second ticks read by ClickCounter; it starts at 2, which is one
    /// second. Being static, every instance shares it.
    /// </summary>
    public static int timerToStopCombo = 2;
    public Material comboNumberMaterial;
    public GameObject comboNumberPrefab;
    public GameObject comboNumberPos;
    /// <summary>
    /// ShowComboNumber reads indices 1 to 4, so this array needs at least five entries; element 0
    /// is not read there.
    /// </summary>
    public Material[] comboParticleMaterial;
    /// <summary>
    /// Shown by startSuperMove and hidden half a second after DisableSuperMoveObject.
    /// </summary>
    public GameObject SuperMoveObject;

    /// <summary>
    /// Values are indices into playerHandComponents, so that array's order must match:
    /// enableComponent and the extinguisher and hose helpers index it with these.
    /// </summary>
    public enum playerComponents
    {
        fire_extinguisher = 0,
        hose = 1,
        hammer = 2,
        candyStick = 3,
        punch = 4,
        magicMove = 5
    }
    public bool isPlayer = true;
    /// <summary>
    /// Filled only by Start after its 0.1 second wait; any event that uses it before then
    /// dereferences null.
    /// </summary>
    Animator PlayerAnim = null;
    NavMeshAgent PlayerAgent = null;
    public GameObject magicMoveButton;

    public GameObject Hammer;
    public GameObject HammerButton;
    public GameObject FireExtingusher;
    public GameObject FireExtingusherButton;
    public GameObject bat;
    public GameObject CandyStick;
    public GameObject SuperMoveButton;
    public WeaponCollisionCheck sword2;


    public AudioSource swingSound;
    public AudioSource PunchSound;
    public AudioSource kickSound;
    public AudioSource fire_clear_sound;
    public AudioClip collectsound;
    /// <summary>
    /// Every entry must be assigned, because enableComponent calls SetActive on all of them.
    /// </summary>
    public GameObject[] playerHandComponents;
    public AudioSource swishAudioSource;
    /// <summary>
    /// Shown only on the fourth combo step; other steps and the end of the combo window hide it.
    /// </summary>
    public GameObject comboPartice;
    /// <summary>
    /// Set by the first family-tagged trigger contact and read by BentDownDone; it stays null until
    /// that contact.
    /// </summary>
    GameObject Girl_ = null;

    /// <summary>
    /// Shows exactly the entry at component_number and hides all others. Example: 4 (punch) shows
    /// element 4 and hides 0 to 3 and 5; an index outside the array hides every entry.
    /// </summary>
    public void enableComponent(int component_number)
    {
        for (int i = 0; i < playerHandComponents.Length; i++)
        {
            if (i == component_number)
            {
                playerHandComponents[i].SetActive(true);
            }
            else
            {
                playerHandComponents[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The 0.1 second wait means PlayerAnim and PlayerAgent are null during the first tenth of a
    /// second. Only the hand and leg weapon checks receive isPlayer here; punch2Weapon and sword2
    /// are not given it.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        if (!PlayerAnim)
        {
            PlayerAnim = gameObject.GetComponent<Animator>();
        }
        if(!PlayerAgent)
        {
            PlayerAgent = gameObject.GetComponent<NavMeshAgent>();
        }
        
        if (weapon != null)
            weapon.SetIsPlayer(isPlayer);
       
        if (LegWeapon != null)
            LegWeapon.SetIsPlayer(isPlayer);

        // Stows the extinguisher and hides it 0.6 seconds later, but only on the object named
        // player_character.
        disable_fire_exting_E();
    }
    
    void EnableMyControlls()
    {
    }
    public WeaponCollisionCheck weapon;
    public WeaponCollisionCheck punch2Weapon;
    public WeaponCollisionCheck LegWeapon;
    public void TimeToPickGirl()
    {
       PlayerAnim.SetTrigger("BentDown");
    }
    /// <summary>
    /// Holds the jump bool for one second; Invoke finds JumpOver by its name string, so renaming
    /// that method silently stops the reset.
    /// </summary>
    public void JumpInJeep()
    {
        PlayerAnim.SetBool("jump",true);
        Invoke("JumpOver",1);                   
    }
    public void JumpOver()
    {
        PlayerAnim.SetBool("jump", false);
    }
    public void PlayerLeverPullAnim()
    {
        PlayerAnim.SetBool("LeverPull",true);
    }
    public void DisableLeverAnim()
    {
        PlayerAnim.SetBool("LeverPull", false);
    }
    /// <summary>
    /// Latches after the first family contact, so Girl_ keeps the first family object met.
    /// </summary>
    bool OnlyOnce=true;
    /// <summary>
    /// Each pickup branch requires this object to carry the player tag, so characters without it
    /// ignore props; the family branch has no such check. Each pickup spawns StickManEscape's
    /// HolyEffect half a unit above the prop.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if( other.tag == Constants.TANK3D_TAG_HAMMER_Prop && this.gameObject.CompareTag( Constants.TANK3D_TAG_PLAYER ) )
        {
            // The hammer prop is not hidden at once: its own AudioSource plays and
            // WaitforSoundtoOff deactivates it half a second later, since deactivating the object
            // stops its sound.
            other.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(WaitforSoundtoOff(other.gameObject));
            Hammer.SetActive(true);
            HammerButton.SetActive(true);
            CandyStick.SetActive(false);
            FireExtingusher.SetActive(false);
            // The hammer sets this float to 1; every other pickup sets it to 0.
            PlayerAnim.SetFloat("IdelEmptyHandorNot",1);         
            GameObject holyeffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            Instantiate(holyeffect, new Vector3(other.transform.position.x, (other.transform.position.y + .5f), other.transform.position.z), Quaternion.identity);
        }

        if (other.tag == Constants.TANK3D_Fire_Extingusher && this.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            // On level 0 an extinguisher pickup advances the tutorial step counter.
            if (Constants.Selected_Level == 0)
            {
                Constants.tutorial_state++;
            }
            gameObject.GetComponent<Controller3DExample>().setFireExtinguisherCapacity();
            gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            other.gameObject.SetActive(false);
            FireExtingusher.SetActive(true);
            FireExtingusherButton.SetActive(true);
            Hammer.SetActive(false);
            CandyStick.SetActive(false);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);
            // Stops fire_clear_sound, moves playerHandComponents[0] to its stowed pose and
            // schedules its deactivation, on the object named player_character only.
            disable_fire_exting_E();
            GameObject holyeffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            Instantiate(holyeffect, new Vector3(other.transform.position.x, (other.transform.position.y + .5f), other.transform.position.z), Quaternion.identity);
        }
        // The hose branch shows no hand object or button; it clears the other props and puts the
        // hose into its stowed pose with the spray stopped.
        if (other.tag == Constants.TANK3D_Water_Hose && this.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            other.gameObject.SetActive(false);
            Hammer.SetActive(false);
            CandyStick.SetActive(false);
            FireExtingusher.SetActive(false);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);
            disable_fire_hose_E();
            GameObject holyeffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            Instantiate(holyeffect, new Vector3(other.transform.position.x, (other.transform.position.y + .5f), other.transform.position.z), Quaternion.identity);
        }

        // Unlocks the super move button and leaves the held props as they are.
        if (other.tag == Constants.TANK3D_CandyStick && this.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            other.gameObject.SetActive(false);
            gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            SuperMoveButton.SetActive(true);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);
            GameObject holyeffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            Instantiate(holyeffect, new Vector3(other.transform.position.x, (other.transform.position.y + .5f), other.transform.position.z), Quaternion.identity);
        }

        // Deactivated and then destroyed in the same frame; the other prop branches only
        // deactivate.
        if (other.tag == Constants.TANK3D_magicMove && this.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            other.gameObject.SetActive(false);
            magicMoveButton.SetActive(true);
            Destroy(other.gameObject);
            gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);
            GameObject holyeffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            Instantiate(holyeffect, new Vector3(other.transform.position.x, (other.transform.position.y + .5f), other.transform.position.z), Quaternion.identity);
        }
        if(other.tag==Constants.TANK3D_TAG_FAMILY && OnlyOnce)
        {
            Girl_ = other.gameObject;
            OnlyOnce = false;
        }
    }

    /// <summary>
    /// Waits half a second, then deactivates the given object.
    /// </summary>
    IEnumerator WaitforSoundtoOff(GameObject obj)
    {
        yield return new WaitForSeconds(.5f);
        obj.SetActive(false);
    }

    /// <summary>
    /// Needs Girl_ from OnTriggerEnter and an Animator on it or its children; with no family
    /// contact yet, Girl_ is null.
    /// </summary>
    void BentDownDone()
    {
        Animator Girl_anim = Girl_.GetComponentInChildren<Animator>();
        Girl_anim.SetBool("InHand",true);
    }

    /// <summary>
    /// Re-enables navigation as the carry pose starts.
    /// </summary>
    void MakeGripForFamily()
    {
        PlayerAnim.SetBool("isFamilyCarried", true);
        PlayerAgent.enabled = true;
    }
    IEnumerator PickUpGirl()
    {
        PlayerAnim.SetTrigger("BentDown");
        yield return 0;
    }
    public GameObject Axe;
    float blendVal;
    public GameObject LightningEffect;
    bool punch1;
    bool punch2;
    /// <summary>
    /// Enables the axe and its BoxCollider before firing treeCut; endAxe reverses both, so the
    /// collider is live only between the two calls.
    /// </summary>
    public void useAxe()
    {
        Axe.SetActive(true);
        Axe.GetComponent<BoxCollider>().enabled = true;
        gameObject.GetComponent<Animator>().SetTrigger("treeCut");
    }
    public void endAxe()
    {
        Axe.GetComponent<BoxCollider>().enabled = false;
        Axe.SetActive(false);
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive returns only active transforms, the root
    /// included; each active one tagged waterSpray gets its ParticleSystem played and its Collider
    /// enabled, so both components must exist. The prop then moves to a fixed hand-local spraying
    /// pose.
    /// </summary>
    public void enable_fire_exting_E()
    {
        GameObject fire_exting = playerHandComponents[(int)playerComponents.fire_extinguisher];
        Transform[]  subComponents = fire_exting.GetComponentsInChildren<Transform>();
        foreach (Transform t in subComponents)
        {
            if(t.gameObject.CompareTag("waterSpray"))
            {
                t.gameObject.GetComponent<ParticleSystem>().Play();
                t.gameObject.GetComponent<Collider>().enabled = true;
            }
        }
        fire_exting.transform.localPosition = new Vector3(-.135f, .031f, -.226f);
        fire_exting.transform.localRotation = Quaternion.Euler(new Vector3(-21.3293f, 45.01883f, 12.91092f));
        fire_clear_sound.Play();
    }
    /// <summary>
    /// Acts only when this object is named player_character, so other characters carrying this
    /// component are left untouched.
    /// </summary>
    public void disable_fire_exting_E()
    {
       if(transform.gameObject.name== "player_character")
        {
            fire_clear_sound.Stop();
            GameObject fire_exting = playerHandComponents[(int)playerComponents.fire_extinguisher];
            Transform[] subComponents = fire_exting.GetComponentsInChildren<Transform>();
            foreach (Transform t in subComponents)
            {
            }
            fire_exting.transform.localPosition = new Vector3(-.206f, .001f, -.248f);
            fire_exting.transform.localRotation = Quaternion.Euler(new Vector3(-10.36926f, 42.75993f, 2.145119f));

            // Deactivation waits 0.6 seconds after the pose change.
            StartCoroutine(TurnOffFireExtinguisher(fire_exting));
        }
    }
    /// <summary>
    /// Re-activating the object inside the 0.6 seconds does not cancel this coroutine, so it is
    /// still deactivated when the wait ends.
    /// </summary>
    IEnumerator TurnOffFireExtinguisher(GameObject OBJ)
    {
        yield return new WaitForSeconds(.6f);
        OBJ.SetActive(false);
    }
    /// <summary>
    /// Same waterSpray search as disable_fire_hose_E with Play and enabled colliders, followed by a
    /// fixed spraying pose.
    /// </summary>
    void enable_fire_hose_E()
    {
        GameObject fire_hose = playerHandComponents[(int)playerComponents.hose];
        Transform[] subComponents = fire_hose.GetComponentsInChildren<Transform>();
        foreach (Transform t in subComponents)
        {
            if (t.gameObject.CompareTag("waterSpray"))
            {
                t.gameObject.GetComponent<ParticleSystem>().Play();
                t.gameObject.GetComponent<Collider>().enabled = true;
            }
        }
        fire_hose.transform.localPosition = new Vector3(.055f, -.094f, -.208f);
        fire_hose.transform.localRotation = Quaternion.Euler(new Vector3(-37.6145f, -20.4714f, -124.504f));
    }
    /// <summary>
    /// Stops every active waterSpray particle system and collider under the hose and moves it to
    /// its stowed pose.
    /// </summary>
    public void disable_fire_hose_E()
    {
        GameObject fire_hose = playerHandComponents[(int)playerComponents.hose];
        Transform[] subComponents = fire_hose.GetComponentsInChildren<Transform>();
        foreach (Transform t in subComponents)
        {
            if (t.gameObject.CompareTag("waterSpray"))
            {
                t.gameObject.GetComponent<ParticleSystem>().Stop();
                t.gameObject.GetComponent<Collider>().enabled = false;
            }
        }
        fire_hose.transform.localPosition = new Vector3(-.288f, -.086f, .045f);
        fire_hose.transform.localRotation = Quaternion.Euler(new Vector3(-22.1542f, 106.42f, 124.905f));
    }
    /// <summary>
    /// Opens the leg collider and hit flag; enemy characters also mark the attack on LegWeapon.
    /// </summary>
    public void OnKickAttackStart()
    {
        LegWeapon.enableCollider();
        LegWeapon.canHit = true;
        if (!isPlayer)
        {
            LegWeapon.setEnemyAttack(true);

        }
    }
    /// <summary>
    /// Null-checked, so it is also called from EndCombo on characters without a leg weapon.
    /// </summary>
    public void OnKickAttackEnd()
    {
        if (LegWeapon != null)
        {
            LegWeapon.disableCollider();
            LegWeapon.canHit = false;
            if (!isPlayer)
            {
                LegWeapon.setEnemyAttack(false);
            }
        }
    }
    /// <summary>
    /// The hand weapon's collider stays off while the down flag is set; OnDownDefenseEnd restores
    /// both.
    /// </summary>
    void OnDownDefenseStart()
    {
        weapon.disableCollider();
        weapon.SetIsDownAnim(true);
    }
    void OnDownDefenseEnd()
    {
        weapon.enableCollider();
        weapon.SetIsDownAnim(false);
    }

    /// <summary>
    /// Runs half a second after leaving a pipe. Gravity stays off, X/Z position and rotation are
    /// frozen again, navigation and the torch module come back, climb flags clear, and
    /// ladderPipeIncremental rises once more on top of startClimbing's own increment.
    /// </summary>
    void ResetClimbValues()
    {
        gameObject.GetComponent<Rigidbody>().useGravity = false;
        gameObject.GetComponent<Animator>().SetFloat("MoveWithPipes", 0);
        Constants.isWallClimbing = false;
        Constants.isPipeClimb = false;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        gameObject.GetComponent<NavMeshAgent>().enabled = true;
        Constants.ladderPipeIncremental++;
        gameObject.GetComponent<Controller3DExample>().enableTorchModule();
        Constants.isClimbingDown = false;
    }

    /// <summary>
    /// Ladder counterpart of ResetClimbValues; startLadderClimbing has already re-enabled
    /// navigation, and this one leaves the counter alone.
    /// </summary>
    void ResetLadderClimbValues()
    {
        gameObject.GetComponent<Rigidbody>().useGravity = false;
        gameObject.GetComponent<Animator>().SetFloat("MoveWithLadder", 0);
        Constants.isWallClimbing = false;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        Constants.isladder = false;
    }
    public void onLadderDown_E()
    {
    }
    /// <summary>
    /// Invoked two seconds after the LadderDown trigger when mounting from the top, so the descent
    /// plays before ladder movement is enabled. It reads the Animator directly rather than the
    /// cached field.
    /// </summary>
    public void onLadderDown()
    {
        Animator PlayerAnim = GetComponent<Animator>();
        PlayerAnim.SetBool("EnableLadderMovement", true);
    }
    /// <summary>
    /// Each call flips isHangingWithObject, so mount and dismount calls must alternate. Mounting
    /// attaches to the first ladder-tagged object within 2 units in FindGameObjectsWithTag order;
    /// when none is near, the flag is flipped back so the next call tries to mount again.
    /// </summary>
    public void startLadderClimbing()
    {
        Constants.canMoveUp = false;
        Constants.isHangingWithObject = !Constants.isHangingWithObject;
        if (Constants.isHangingWithObject)
        {
            Constants.isladder = true;
            GameObject[] Ladders_obj = GameObject.FindGameObjectsWithTag(Constants.LadderTag);

            // Without the base flag the character counts as being at the top, which picks the
            // baseChildTop anchor and the LadderDown entry.
            if (!Constants.is_onladderBase)
            {
                Constants.is_onladderTop = true;
            }
            bool isAttached = false;
            for (int i = 0; i < Ladders_obj.Length; i++)
            {
                if (Vector3.Distance(gameObject.transform.position, Ladders_obj[i].transform.position) < 2f)
                {
                    // Navigation, animation and constraints are switched off while the transform
                    // is moved, so the agent and Animator cannot override the snap.
                    gameObject.GetComponent<NavMeshAgent>().enabled = false;
                    gameObject.GetComponent<Animator>().enabled = false;
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    gameObject.GetComponent<Controller3DExample>().JamJoystick = true;
                    GameObject ColObj;
                    if (Constants.is_onladderTop)
                    {
                        // The anchor child must exist under this exact name, or the .gameObject
                        // access fails.
                        ColObj = Ladders_obj[i].transform.FindChild("baseChildTop").gameObject;
                    }
                    else
                    {
                        ColObj = Ladders_obj[i].transform.FindChild("baseChild").gameObject;
                    }
                   // Only X and Z come from the anchor; the character keeps its own height.
                   gameObject.transform.position = new Vector3(ColObj.transform.position.x, gameObject.transform.position.y, ColObj.transform.position.z);
                    // LookAt can tilt the character; restoring the saved X and Z angles keeps only
                    // the turn about Y, so it faces the ladder while staying upright.
                    Vector3 tempAngles = gameObject.transform.localEulerAngles;
                    gameObject.transform.LookAt(Ladders_obj[i].transform.position);
                    gameObject.transform.LookAt(Ladders_obj[i].transform.position);
                    gameObject.transform.LookAt(Ladders_obj[i].transform.position);
                    gameObject.transform.LookAt(Ladders_obj[i].transform.position);
                    gameObject.transform.LookAt(Ladders_obj[i].transform.position);
                    gameObject.transform.LookAt(Ladders_obj[i].transform.position);
                    gameObject.transform.localEulerAngles = new Vector3(tempAngles.x, gameObject.transform.localEulerAngles.y, tempAngles.z);

                    // Position is set again after turning, with the Animator still off, so it ends
                    // exactly on the anchor's X and Z.
                    gameObject.transform.position = new Vector3(ColObj.transform.position.x, gameObject.transform.position.y, ColObj.transform.position.z);
                    gameObject.GetComponent<Animator>().enabled = true;
                    if (Constants.is_onladderTop)
                    {
                        gameObject.GetComponent<Animator>().SetTrigger("LadderDown");
                        Invoke("onLadderDown", 2);
                        // Cleared so the next mount does not assume the top unless the base flag
                        // is still false.
                        Constants.is_onladderTop = false;
                    }
                    else
                    {
                        gameObject.GetComponent<Animator>().SetBool("EnableLadderMovement", true);
                    }
                    isAttached = true;
                    gameObject.GetComponent<Controller3DExample>().JamJoystick = false;
                    break;
                }
            }
            if (!isAttached)
            {
                Constants.isHangingWithObject = !Constants.isHangingWithObject;
            }
        }
        else
        {
            // Dismount: navigation returns at once and ResetLadderClimbValues follows 0.5 seconds
            // later by name.
            if (gameObject.GetComponent<Animator>().GetFloat("MoveWithLadder") < -0.2f)
            {
                gameObject.GetComponent<NavMeshAgent>().enabled = true;
                gameObject.GetComponent<Animator>().SetBool("EnableLadderMovement", false);
                gameObject.GetComponent<Animator>().SetBool("ClimbOnLadderEnd", false);
                Invoke("ResetLadderClimbValues", 0.5f);
            }
            else
            {
                gameObject.GetComponent<NavMeshAgent>().enabled = true;
                gameObject.GetComponent<Animator>().SetBool("EnableLadderMovement", false);
                gameObject.GetComponent<Animator>().SetBool("ClimbOnLadderEnd", false);
                Invoke("ResetLadderClimbValues", 0.5f);
            }
        }
    }

    /// <summary>
    /// Moves the character 0.1 units toward negative world Z per call; addIntoXFinal_E does the
    /// same by 0.5.
    /// </summary>
    public void addIntoX_E()
    {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 0.1f);
    }
    public void addIntoXFinal_E()
    {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 0.5f);
    }
    /// <summary>
    /// Shares fire_clear_sound with the extinguisher, so playing one restarts the other from the
    /// beginning.
    /// </summary>
    public void climbUpSound_E()
    {
        fire_clear_sound.Play();
    }
    /// <summary>
    /// Turns gravity on and flags the descent; ResetClimbValues turns gravity off and clears the
    /// flag again.
    /// </summary>
    public void climbDown()
    {
        Constants.isClimbingDown = true;
        gameObject.GetComponent<Rigidbody>().useGravity = true;
    }
    /// <summary>
    /// Pipe counterpart of startLadderClimbing with the same toggle rule, a 12.5 unit range and the
    /// first child as anchor. The counter rises on every call, including dismounts and failed
    /// attaches.
    /// </summary>
    public void startClimbing()
    {
        Constants.ladderPipeIncremental++;
        Constants.isHangingWithObject = !Constants.isHangingWithObject;
        if (Constants.isHangingWithObject)
        {
            Constants.isPipeClimb = true;
            GameObject[] Pipes_obj = GameObject.FindGameObjectsWithTag(Constants.PipeTag);
            bool isAttached = false;
            for (int i = 0; i < Pipes_obj.Length; i++)
            {
                Debug.LogError(Vector3.Distance(gameObject.transform.position, Pipes_obj[i].transform.position));
                if (Vector3.Distance(gameObject.transform.position, Pipes_obj[i].transform.position) < 12.5f)
                {
                    gameObject.GetComponent<Controller3DExample>().JamJoystick = true;
                    GameObject ColObj = Pipes_obj[i].transform.GetChild(0).gameObject;
                    EnableClimbDown offsets = ColObj.GetComponent<EnableClimbDown>();
                    float x_offsetForPipe = 0;
                    float y_offsetForPipe = 0;
                    float z_offsetForPipe = 0;
                    // EnableClimbDown on the anchor is optional; without it all three offsets stay
                    // zero.
                    if (offsets)
                    {
                        x_offsetForPipe = offsets.X_offset;
                        y_offsetForPipe = offsets.Y_offset;
                        z_offsetForPipe = offsets.Z_offset;
                    }
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    gameObject.transform.position = new Vector3(ColObj.transform.position.x, gameObject.transform.position.y, ColObj.transform.position.z);
                    Vector3 tempAngles = gameObject.transform.localEulerAngles;
                    gameObject.transform.LookAt(Pipes_obj[i].transform.position);
                    gameObject.transform.localEulerAngles = new Vector3(tempAngles.x, transform.localEulerAngles.y, tempAngles.z);
                    // The final X and Z come from the pipe itself plus offsets, not from the
                    // anchor. Example: pipe at (10, 0, 5), character height 2 and offsets (0.3, 0,
                    // -0.4) give (10.3, 2, 4.6).
                    gameObject.transform.position = new Vector3(
                        Pipes_obj[i].transform.position.x + x_offsetForPipe, 
                        gameObject.transform.position.y+ y_offsetForPipe, 
                        Pipes_obj[i].transform.position.z+ z_offsetForPipe );
                    // Freezing X/Z and rotation again keeps the climb on a vertical line; only Y
                    // can change.
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                    gameObject.GetComponent<Animator>().SetBool("EnablePipeMovement", true);
                    gameObject.GetComponent<NavMeshAgent>().enabled = false;
                    isAttached = true;
                    gameObject.GetComponent<Controller3DExample>().JamJoystick = false;
                    break;
                }
            }
            if (!isAttached)
            {
                Constants.isHangingWithObject = !Constants.isHangingWithObject;
            }
        }
        else
        {
            // Dismount: the pipe bools are cleared and ResetClimbValues runs 0.5 seconds later by
            // name.
            if (gameObject.GetComponent<Animator>().GetFloat("MoveWithPipes") < -0.2f)
            {
                gameObject.GetComponent<Animator>().SetBool("EnablePipeMovement", false);
                gameObject.GetComponent<Animator>().SetBool("climbWall", false);
                Invoke("ResetClimbValues", 0.5f);
            }
            else
            {
                gameObject.GetComponent<Animator>().SetBool("EnablePipeMovement", false);
                gameObject.GetComponent<Animator>().SetBool("climbWall", false);
                Invoke("ResetClimbValues", 0.5f);
            }
        }
    }

    /// <summary>
    /// Shows the magic-move hand component and fires its animation; endMagic undoes the swap.
    /// </summary>
    void startMagic()
    {

        int weaponNumber = (int)AttackAnimationEventReciever.playerComponents.magicMove;
        gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(weaponNumber);
        PlayerAnim.SetTrigger("MagicMoveT");
   
    }
    /// <summary>
    /// Each enemy-tagged object within magic_range takes getHitWithDamage(100, 0, true), so every
    /// such object needs a HealthController. Hiding the button afterwards means the move needs
    /// another magicMove pickup.
    /// </summary>
    void endMagic()
    {
        GameObject[] Targets = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        foreach(GameObject enemy in Targets)
        {
            if (Vector3.Distance(this.gameObject.transform.position, enemy.transform.position) <= magic_range)
            {
                enemy.GetComponent<HealthController>().getHitWithDamage(100, 0, true);
            }
        }

        int weaponNumber = (int)AttackAnimationEventReciever.playerComponents.punch;
        gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(weaponNumber);

        magicMoveButton.SetActive(false);

    }

    /// <summary>
    /// Index 2 of the Abilities list must be a Punch; reordering the list changes which ability
    /// starts.
    /// </summary>
    public void punch_final()
    {
        gameObject.GetComponent<RigidbodyCharacterController>().Abilities[2].GetComponent<Punch>().StartAbility();
    }

    /// <summary>
    /// In the magic move tutorial level it also records the button press for the tutorial.
    /// </summary>
    public void startSuperMove()
    {
        if (Constants.Selected_Level == Constants.MagicMoveTutoral)
        {
            Constants.isSuperPressedBtn = true;
        }
        EnableSuperMoveObject();
        PlayerAnim.SetTrigger("StartSuperMove");

    }

    void EnableSuperMoveObject()
    {
        SuperMoveObject.SetActive(true);
    }
   
    void WeaponDisable()
    {
        SuperMoveObject.SetActive(false);
    }
    /// <summary>
    /// Hides SuperMoveObject after half a second via Invoke by name.
    /// </summary>
    public void DisableSuperMoveObject()
    {
        Invoke("WeaponDisable",.5f);
    }
   
    /// <summary>
    /// Combo step counter cycling 1 to 4; static, so all instances share it.
    /// </summary>
    public static int playerClickCount = 0;
    public static bool checkPlayerHasClick;
    int comboParticleNumber = 1;
    /// <summary>
    /// Queue of combo steps, one per press, read in order by PlayRegisterAnimation.
    /// </summary>
    public List<int> registerClinkCount;
    /// <summary>
    /// Keeps at most one PlayRegisterAnimation running per combo window.
    /// </summary>
    bool oneClickIsRegister = false;
    /// <summary>
    /// Each pass waits 0.5 seconds and removes one tick. Example: a press at 0 gives 2 ticks and
    /// the window closes at 1.0 second; a second press at 0.3 makes it 3 and the close moves to
    /// 1.5. Clearing the list and the click flag also halts a running PlayRegisterAnimation, whose
    /// loop rereads both.
    /// </summary>
    public IEnumerator ClickCounter()
    {
        while (timerToStopCombo > 0)
        {
            yield return new WaitForSeconds(.5f);
            timerToStopCombo--;
        }
        comboParticleNumber = 1;
        comboPartice.SetActive(false);
        checkPlayerHasClick = false;
        timerToStopCombo = 2;
        playerClickCount = 0;
        registerClinkCount.Clear();
        oneClickIsRegister = false;
        yield return null;
    }

    /// <summary>
    /// Each press appends the current step to registerClinkCount and starts playback only if none
    /// is running in this window.
    /// </summary>
    public void startPunching()
    {
        // A press opens the combo window; each later press keeps it open half a second longer.
        if (checkPlayerHasClick)
        {
            timerToStopCombo++;
        }
        else
        {
            checkPlayerHasClick = true;
            StartCoroutine(ClickCounter());
        }
        // Example: presses give steps 1, 2, 3, 4, then 1 again.
        if (AttackAnimationEventReciever.playerClickCount < 4)
        {
            AttackAnimationEventReciever.playerClickCount++;
        }
        else
        {
            AttackAnimationEventReciever.playerClickCount = 1;
        }
        if (Constants.Selected_Level != Constants.fightTutorialLevel)
        {
            registerClinkCount.Add(AttackAnimationEventReciever.playerClickCount);
            if (!oneClickIsRegister)
            {
                oneClickIsRegister = true;
                StartCoroutine(PlayRegisterAnimation());
            }
        }
        else
        {
            if (Constants.tutorialIncremental < 3)
            {
                registerClinkCount.Add(AttackAnimationEventReciever.playerClickCount);
                if (!oneClickIsRegister)
                {
                    oneClickIsRegister = true;
                    StartCoroutine(PlayRegisterAnimation());
                }
            }
            else
            {
                registerClinkCount.Add(AttackAnimationEventReciever.playerClickCount);
                // In the fight tutorial, once tutorialIncremental is at least 3, more than two
                // queued presses mark the combo part of the tutorial done.
                if (registerClinkCount.Count > 2)
                {
                    tutorialScripts.comboTutorial = true;
                }
                if (!oneClickIsRegister)
                {
                    oneClickIsRegister = true;
                    StartCoroutine(PlayRegisterAnimation());
                }
            }
        }
    }

    /// <summary>
    /// Spawns the number at comboNumberPos and adds a TransitionMove that lifts it one unit over
    /// 0.6 seconds, once.
    /// </summary>
    public void ShowComboNumber()
    {
        GameObject comboNumber = Instantiate(comboNumberPrefab, comboNumberPos.transform.position, Quaternion.identity);
        // Wraps 5 back to 1 before use, so materials 1, 2, 3, 4 repeat.
        if (comboParticleNumber > 4)
        {
            comboParticleNumber = 1;
        }
        
        // The prefab needs a ParticleSystem and a Renderer on its root.
        comboNumber.GetComponent<ParticleSystem>().GetComponent<Renderer>().material = comboParticleMaterial[comboParticleNumber];
        comboParticleNumber++;

        var move = comboNumber.AddComponent(typeof(TransitionMove)) as TransitionMove;
        move.duration = .6f;
        move.from = comboNumber.transform.position;
        move.to = new Vector3(comboNumber.transform.position.x, comboNumber.transform.position.y + 1f, comboNumber.transform.position.z);
        move.oneTime = true;
    }

    /// <summary>
    /// Walks the queue by index while presses can still be appended, so a press during playback is
    /// played in turn. Each step waits 0.6 seconds; once ClickCounter closes the window, the
    /// remaining entries are passed over without waiting.
    /// </summary>
    public IEnumerator PlayRegisterAnimation()
    {
        for(int i=0;i<registerClinkCount.Count;i++)
        {
            if (checkPlayerHasClick)
            {
                // Random.Range with integers excludes the upper bound, so this loads swish1 to
                // swish4 from Resources/swish.
                swishAudioSource.clip = Resources.Load<AudioClip>("swish/swish" + UnityEngine.Random.Range(1, 5));
                swishAudioSource.Play();
                ShowComboNumber();
                // Steps 1 to 4 map to AttackType 11 to 14.
                if (registerClinkCount[i] == 1)
                {
                    comboPartice.SetActive(false);
                    PlayerAnim.SetBool("Attacking", true);
                    PlayerAnim.SetInteger("AttackType", 11);
                }
                if (registerClinkCount[i] == 2)
                {
                    comboPartice.SetActive(false);
                    PlayerAnim.SetBool("Attacking", true);
                    PlayerAnim.SetInteger("AttackType", 12);
                }
                if (registerClinkCount[i] == 3)
                {
                    comboPartice.SetActive(false);
                    PlayerAnim.SetBool("Attacking", true);
                    PlayerAnim.SetInteger("AttackType", 13);
                }
                if (registerClinkCount[i] == 4)
                {
                    comboPartice.SetActive(true);
                    PlayerAnim.SetBool("Attacking", true);
                    PlayerAnim.SetInteger("AttackType", 14);
                }
    
                yield return new WaitForSeconds(.6f);
            }
        }
    }

    /// <summary>
    /// End event for the second punch: resets Attacking and AttackType and closes punch2Weapon's
    /// collider.
    /// </summary>
    void EndPunching2()
    {
        punch1 = false;
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnPunch2AttackEnd();
    }

    /// <summary>
    /// End event for the main punch: resets Attacking and AttackType and closes the hand weapon's
    /// collider.
    /// </summary>
    void EndPunching()
    {
        punch2 = false;
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnWeaponAttackEnd();
    }
    public void endState()
    {
        PlayerAnim.SetBool("Attacking", false);
    }
    public void startKicking()
    {
        // The float is compared exactly with 0: AttackType 4 when not sneaking, 150 for any other
        // value.
        if (PlayerAnim.GetFloat("SneakMode") == 0)
        {
            PlayerAnim.SetBool("Attacking", true);
            PlayerAnim.SetInteger("AttackType", 4);
        }
        else
        {
            PlayerAnim.SetBool("Attacking", true);
            PlayerAnim.SetInteger("AttackType", 150);
        }
        OnKickAttackStart();
    }
    void endKickingE()
    {
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnKickAttackEnd();
    }
    /// <summary>
    /// Blocks new attacks and restarts EnableAttackOnException, which re-enables them after 3
    /// seconds if changeAttackState does not run first. The string forms of StopCoroutine and
    /// StartCoroutine pair up, so the restart replaces a timer already running.
    /// </summary>
    public void OnWeaponAttackStart()
    {
        Constants.AttackEnabled = false;
        StopCoroutine("EnableAttackOnException");
        StartCoroutine("EnableAttackOnException");

        if (weapon != null)
        {
            weapon.enableCollider();
            weapon.canHit = true;
            // The second sword opens only while its object is active.
            if (sword2 != null && sword2.gameObject.activeSelf)
            {
                sword2.enableCollider();
                sword2.canHit = true;
            }
            if (isPlayer == false)
            {
                weapon.setEnemyAttack(true);

            }
            else
            {
                Constants.isAttackStart = true;
                if (PreferenceManager.getWeaponEquipped() == 1)
                {
                }
            }
            
        }
    }

    /// <summary>
    /// Same blocking and fallback timer as OnWeaponAttackStart; the player also hears swingSound
    /// when the equipped weapon preference is 1.
    /// </summary>
    public void OnPunch2AttackStart()
    {
        Constants.AttackEnabled = false;
        StopCoroutine("EnableAttackOnException");
        StartCoroutine("EnableAttackOnException");
        if (punch2Weapon != null)
        {
            punch2Weapon.enableCollider();
            punch2Weapon.canHit = true;
            if (isPlayer == false)
            {
                punch2Weapon.setEnemyAttack(true);

            }
            else
            {
                Constants.isAttackStart = true;
                if (PreferenceManager.getWeaponEquipped() == 1)
                {
                    swingSound.Play();
                }
            }

        }
    }

    void attackAnimationStart()
    {
        Constants.is_attacking = true;
    }

    /// <summary>
    /// Closes sword2 whether or not it is active, so a sword hidden mid-swing is still closed.
    /// </summary>
    public void OnWeaponAttackEnd()
    {
        if (weapon != null)
        {
            weapon.disableCollider();
            weapon.canHit = false;
            if (sword2 != null)
            {
                sword2.disableCollider();
                sword2.canHit = false;
            }
            if (isPlayer == false)
            {
                weapon.setEnemyAttack(false);

            }
            else
            {
                Constants.isAttackStart = false;
            }
        }
    }
    public void OnPunch2AttackEnd()
    {
        if (punch2Weapon != null)
        {
            punch2Weapon.disableCollider();
            punch2Weapon.canHit = false;
            if (isPlayer == false)
            {
                punch2Weapon.setEnemyAttack(false);

            }
            else
            {
                Constants.isAttackStart = false;
            }

        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame; after that Unity's == null on weapon is true,
    /// so OnWeaponAttackStart and OnWeaponAttackEnd skip it.
    /// </summary>
    public void disableWeaponObject()
    {
        weapon.canHit = false;
        Destroy(weapon.gameObject);
    }
    /// <summary>
    /// Normal end of an attack: clears the attacking flag and allows new attacks without waiting
    /// for EnableAttackOnException.
    /// </summary>
    void changeAttackState()
    {
        Constants.is_attacking = false;
        Constants.AttackEnabled = true;
    }
    /// <summary>
    /// Fallback that re-enables attacks 3 seconds after an attack start.
    /// </summary>
    public IEnumerator EnableAttackOnException()
    {
        yield return new WaitForSeconds(3);
        Constants.AttackEnabled = true;
    }
    public void PlayerIdleAnim()
    {
    }

    /// <summary>
    /// Closes every attack collider, the leg included; EndCombo2 to EndCombo4 close the same ones
    /// except the leg.
    /// </summary>
    public void EndCombo()
    {
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnPunch2AttackEnd();
        OnKickAttackEnd();
        OnWeaponAttackEnd();
    }
    public void EndCombo2()
    {
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnPunch2AttackEnd();
        OnWeaponAttackEnd();
    }
    public void EndCombo3()
    {
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnPunch2AttackEnd();
        OnWeaponAttackEnd();
    }
    public void EndCombo4()
    {
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnPunch2AttackEnd();
        OnWeaponAttackEnd();
    }
}
