/*
 * Trigger zone that tells a player's Controller3DExample when it is within reach of this sink.
 * While the player stays inside, it marks the sink as in hand and records this object as
 * sinktohide; leaving clears only the flag.
 */
using UnityEngine;

public class Disassamble_Sink : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider other)
	{		
		if (other.gameObject.tag == Constants.TANK3D_TAG_PLAYER) {
			// OnTriggerStay runs on every physics step while inside, so these two assignments
			// repeat rather than happen once.
			other.gameObject.GetComponent<Controller3DExample>().is_sink_in_hand = true;
			other.gameObject.GetComponent<Controller3DExample>().sinktohide = gameObject;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == Constants.TANK3D_TAG_PLAYER) {
			// sinktohide still holds this object after exit.
			other.gameObject.GetComponent<Controller3DExample>().is_sink_in_hand = false;
		}
	}
}
