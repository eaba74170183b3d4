using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Summoned companion: after a 2 s hold it chases the enemy nearest the player within playerRadius,
/// attacks within runThreshold, and otherwise returns to the player.
/// </summary>
public class PandaController : MonoBehaviour {

    //nav agent of panda...
    public UnityEngine.NavMeshAgent pandaAgent;

    //panda animator
    public Animator pandaAnimator;

    //enemies in the scene
    public GameObject[] enemies;

    //to store enemies closest to player
    public List<GameObject> enemiesList;

    public float pandaScaleUpValue = 0.1f;

    //to check distance from enemies and player
    public float distanceFromEnemies, distanceFromPlayer;

    //to check state of attacking
    public bool isAttacking;
    public float runThreshold = 4f;
    //check distance with target
    public float translate;
    bool flag = true;
    //target object
    public GameObject currentTarget;

    //to store number of enemies
    public int enemiesCount;

    //to store health controller reference
    public HealthController pandaHealth;

    //for throwing pos object
    public GameObject pandaThrowPartilcePos;

    public GameObject pandaThrowParticle;

    public Transform playerHandPos;

    public GameObject pandaObj;

    //for iTween movement time
    public float time = 1f;

    //hand position of player / throw position
    public GameObject player;

    public float playerRadius = 7f;

    //to take indef num
    public int enemyIndexNum;

    public AudioSource pandaGrowl;
    public AudioClip pandaGrowlClip;
    bool isTargetSet;

    public AudioSource pandaSwish;

    private bool allowPandaToMove;

    GameObject throwParticle;

	void Start () {
        player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
        
        enemiesCount = 0;
        pandaAgent.enabled = true;
        // Speed 0 keeps the panda still until AllowPandaToMove runs 2 s later.
        pandaAgent.speed = 0;

        GetAllEnemies();
        StartCoroutine(PandaAttack());

        // Requires an object tagged "pandaThrowPos"; PandaDie flies the particle there.
        playerHandPos = GameObject.FindGameObjectWithTag("pandaThrowPos").gameObject.transform;

        Invoke("AllowPandaToMove", 2);
        StartCoroutine(pandaScale());
    }

    IEnumerator pandaScale()
    {
        // Grows by pandaScaleUpValue per frame until x passes 1.4, e.g. from 1.0 at 0.1 that takes
        // 5 frames. The roar only triggers after growth ends.
        while (transform.localScale.x <= 1.4f)
        {
            Vector3 temp = transform.localScale;
            temp.x += pandaScaleUpValue;
            temp.y += pandaScaleUpValue;
            temp.z += pandaScaleUpValue;
            transform.localScale = temp;
            yield return new WaitForEndOfFrame();
        }

        pandaAnimator.SetTrigger("isRoar");
    }
	
	// Update is called once per frame
	void Update () {

        if (allowPandaToMove)
        {
            //if enemeies are there
            if (enemies != null)
            {

                //if one enemy is closest move towards it
                if (currentTarget != null)
                {
                    pandaAnimator.SetFloat("Translate", 1);
                    pandaAgent.SetDestination(currentTarget.transform.position);
                    pandaAgent.speed = 1.3f;
                    distanceFromEnemies = Vector3.Distance(gameObject.transform.position, currentTarget.transform.position);
                    translate = distanceFromEnemies;

                    //stop distance check
                    if (currentTarget.GetComponent<HealthController>().health > 0)
                    {
                        // isAttacking only sets state; the PandaAttack coroutine plays the actual
                        // swings.
                        if (distanceFromEnemies < runThreshold)
                        {
                            //start attacking
                            StartAttack();
                        }
                        else
                        {
                            //stop attacking
                            StopAttacking();
                        }
                    }
                    else
                    {
                        currentTarget = null;
                    }


                }
                else
                {
                    //score enimies closes to the player
                    if (enemiesList.Count > 0)
                    {
                        
                        // Reset before the scan; GetClosestEnemy sets it only when an enemy lies
                        // within playerRadius of the player.
                        isTargetSet = false;
                        GetClosestEnemy();
                        if (isTargetSet)
                        {
                            //get first closest enemy
                            currentTarget = enemiesList[enemyIndexNum];
                            // Removing the picked enemy means it is never chosen again after it
                            // dies.
                            enemiesList.RemoveAt(enemyIndexNum);
                        }
                        else
                        {
                            if (enemiesList.Count > 0)
                            {
                                // Repeats the scan, which also drops destroyed entries.
                                GetClosestEnemy();
                            }
                            StopAttacking();
                            //go to player if not enemy found near player.
                            pandaAgent.SetDestination(player.transform.position);
                            //calculate distance between panda and player
                            distanceFromPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
                            // Within 2 units of the player the panda stops; beyond that, Translate
                            // carries the distance to drive the walk blend.
                            if (distanceFromPlayer > 2)
                            {
                                pandaAgent.speed = 1.3f;
                                //checking distance of player from panda to start walk animation
                                pandaAnimator.SetFloat("Translate", distanceFromPlayer);
                            }
                            else
                            {
                                pandaAnimator.SetFloat("Translate", 0);
                                pandaAgent.speed = 0;
                            }
                        }

                    }

                    else
                    {
                        // With the list empty, enemies becomes null and the panda only follows the
                        // player from then on; GetAllEnemies is not called again.
                        enemies = null;
                        enemiesList.Clear();
                    }

                }
            }
            //if enemies are not there
            else
            {
                //stop attacking
                StopAttacking();
                //go to player and calculate distance between them
                pandaAgent.SetDestination(player.transform.position);
                distanceFromPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
                if (distanceFromPlayer > 2)
                {
                    pandaAgent.speed = 1.3f;
                    //checking distance of player from panda to start walk animation
                    pandaAnimator.SetFloat("Translate", distanceFromPlayer);
                }
                else
                {
                    pandaAnimator.SetFloat("Translate", 0);
                    pandaAgent.speed = 0;
                }
            }
        }
	}

    public void AllowPandaToMove()
    {
        allowPandaToMove = true;
        StartCoroutine(GrowlSFX());
    }

    //functional method to get all enemies in the scene
    public void GetAllEnemies() {
        // Entries are appended, so enemiesList must be non-null, and calling this twice duplicates
        // enemies.
        enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        
        foreach (var item in enemies)
        {
            enemiesList.Add(item);
        }
    }

    //to stop attacking state
    public void StopAttacking()
    {
        isAttacking = false;
    }

    //to start attacking state
    public void StartAttack()
    {
        isAttacking = true;
    }

    //coroutine to make panda attack
    public IEnumerator PandaAttack()
    {
        // Constants.isPandaAlive must already be true at Start, or this loop exits at once.
        while (Constants.isPandaAlive)
        {
            if (!Constants.isPandaAlive)
                yield return null;

            // The integer overload excludes its upper bound, so this yields 0 or 1, one per attack
            // trigger.
            int randAttack = Random.Range(0, 2);
            if (randAttack == 0)
            {
                if (isAttacking && Constants.isPandaAlive)
                {
                    // Loads swish1 to swish3 from Resources/swish.
                    pandaSwish.clip = Resources.Load<AudioClip>("swish/swish" + Random.Range(1, 4));
                    pandaSwish.Play();
                    pandaAnimator.SetTrigger("TriggerAttack1");
                }
            }
            else
            {
                if (isAttacking && Constants.isPandaAlive)
                {
                    pandaSwish.clip = Resources.Load<AudioClip>("swish/swish" + Random.Range(1, 4));
                    pandaSwish.Play();
                    pandaAnimator.SetTrigger("pandaAttack");
                }
            }
            // Each attack roll is followed by a random 0–2 s gap.
            float randomwait = Random.Range(0.0f, 2.0f);
            yield return new WaitForSeconds(randomwait);
        }
    }

    //functional method to hide panda
    public void PandaDie()
    {
        flag = false;
        // Hides the model and flies a particle from the panda to playerHandPos over `time`
        // seconds; PandaReset runs when it arrives.
        throwParticle = Instantiate(pandaThrowParticle, transform.position, Quaternion.identity);
        pandaObj.SetActive(false);
        iTween.MoveTo(throwParticle.gameObject, iTween.Hash("position", playerHandPos.transform.position, "time", time, "oncomplete", "PandaReset", "oncompletetarget", gameObject));
    }

    public void PandaReset()
    {
        Destroy(gameObject);
        Destroy(throwParticle);
        // Lets SpawnPanda offer the little panda again.
        SpawnPanda.enableLittlePanda = true;
    }

    //get enemy with closest distance to player
    public void GetClosestEnemy()
    {
        //score enimies closes to the player
        float minDist = 999f;
        for (int i = 0; i < enemiesList.Count; i++)
        {
            if (enemiesList[i] != null)
            {
                float distFromPlayer = Vector3.Distance(player.transform.position, enemiesList[i].transform.position);
                // Distance is measured from the player, not the panda, and only enemies within
                // playerRadius (7) qualify.
                if (distFromPlayer < playerRadius && distFromPlayer < minDist)
                {
                    minDist = distFromPlayer;
                    currentTarget = enemiesList[i];
                    enemyIndexNum = i;
                    isTargetSet = true;
                }
            }
            else
            {
                enemiesList.RemoveAt(i--);
            }
        }
    }

    private IEnumerator GrowlSFX()
    {
        yield return new WaitForSeconds(0.3f);
        while (Constants.isPandaAlive)
        {
            pandaGrowl.clip = pandaGrowlClip;
            pandaGrowl.Play();

            // Waits the clip length plus 0.5–1 s, so growls never overlap.
            yield return new WaitForSeconds(Random.Range(0.5f, 1.0f) + pandaGrowl.clip.length);
        }
    }


}
