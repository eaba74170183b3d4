using UnityEngine;

public class EnableClimbDown : MonoBehaviour {

	public float X_offset;
	public float Y_offset;
	public float Z_offset;
	public GameObject climbDown;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Only the player's entry reveals climbDown, and nothing in this class hides it again.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER)){
			climbDown.SetActive (true);
		}
	}
}
