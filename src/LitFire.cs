/*
 * Stays active only when Constants.Selected_Level is 17. The first time the player enters its
 * trigger, it disables its own collider so it cannot fire again and triggers the lightGroundFire
 * animation. Two seconds later it activates parent and sets every AIController in the scene to
 * alert and chase.
 */
using UnityEngine;

public class LitFire : MonoBehaviour {
	public GameObject parent;
	// Use this for initialization
	void Start () {
		if (Constants.Selected_Level != 17) {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider collision){
		if (collision.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER)) {
			GetComponent<Collider>().enabled=false;
			collision.gameObject.GetComponent<Controller3DExample>().playerAnim.SetTrigger("lightGroundFire");
			Invoke("enableFire",2f);
			Invoke("fire",2f);

		}
	}
	void fire(){
		AIController[] enemies=FindObjectsOfType<AIController>();
		for (int i=0;i<enemies.Length;i++){
			enemies[i].runThreshold=100;
			enemies[i].isNeedToChase=true;
			enemies[i].isAlert=true;
		}
	}
	void enableFire(){
		parent.SetActive(true);
	}
}
