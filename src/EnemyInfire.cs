/*
 * Acts as a fire zone: enemies entering it are flagged as burning on their HealthController and
 * take fire damage, and tagged tents light a child bonfire. Leaving the zone clears the enemy's
 * burning flags.
 */
using UnityEngine;

public class EnemyInfire : MonoBehaviour {

	/// <summary>
	/// When true, the zombieOnFire effect stays hidden, but the burning flags and fire damage still
	/// apply.
	/// </summary>
	public bool inWater;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.CompareTag (Constants.TANK3D_TAG_ENEMY)) {
			HealthController healthController = col.gameObject.GetComponent<HealthController> ();
			// An enemy under 20 health that enters the fire can no longer revive.
			if (healthController.is_relive_enemy && healthController.health < 20) {
				healthController.is_relive_enemy = false;
			}
			healthController.isInFire = true;
			healthController.startFire = true;
			if (!inWater){
				healthController.zombieOnFire.SetActive(true);
			}
			healthController.isInFireDamage();
		}
		if (col.gameObject.tag.Equals("tentOnFire")){
			col.gameObject.transform.FindChild("BoneFire").gameObject.SetActive(true);
		}
	}
	void OnTriggerExit(Collider col){
		if (col.gameObject.CompareTag (Constants.TANK3D_TAG_ENEMY)) {
			HealthController healthController = col.gameObject.GetComponent<HealthController> ();
			// Flags are cleared only if the component exists and is currently marked as in fire.
			if (healthController && healthController.isInFire) {
				healthController.startFire = false;
				healthController.isInFire = false;
			}
		}
	}
}
