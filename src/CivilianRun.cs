/*
 * When Constants.isPandaAlive is true, makes this civilian flee once: it turns off the CivilianAI
 * and CivilianPetrol scripts, sends the nav agent at speed 2 to a random object tagged
 * "civilianCube", and sets the animator's Translate value to 1.
 */
using UnityEngine;

public class CivilianRun : MonoBehaviour {

    public GameObject[] position;
    public UnityEngine.NavMeshAgent agent;
    public CivilianAI civilianScript;
    public CivilianPetrol petrolScript;
    private Animator anim;
    bool flag = false;


	// Use this for initialization
	void Start () {
        petrolScript = GetComponent<CivilianPetrol>();

        anim = GetComponent<Animator>();
        position = GameObject.FindGameObjectsWithTag("civilianCube");
	}
	
	// Update is called once per frame
	void Update () {
        run();
	}

    void run()
    {
        if (Constants.isPandaAlive && !flag)
        {
            // Set before the length check, so if no cubes are tagged the run is never tried again.
            flag = true;
            if (position.Length > 0)
            {
                civilianScript.enabled = false;
                petrolScript.enabled = false;

                agent.enabled = false;
                agent.enabled = true;
                
                // The integer Random.Range excludes its maximum, so the index stays within 0 to
                // Length minus 1.
                agent.SetDestination(position[ Random.Range(0, position.Length) ].transform.position);
                agent.GetComponent<UnityEngine.NavMeshAgent>().speed = 2.0f;
                anim.SetFloat("Translate", 1.0f);
            }
        }
    }

}
