using UnityEngine;

public class EnemyDamge : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider collision) {

        if ( collision.gameObject.tag.Equals(Constants.TANK3D_TAG_ENEMY)){

            // Every enemy-tagged collider must carry a HealthController, or this call throws.
            collision.gameObject.GetComponent<HealthController>().getHitWithDamage(50f, 1, true);
        }
    }

}
