using UnityEngine;

public class EnableKidToFollowPlayer : MonoBehaviour {

    public follow_player[] followPlayer;

	// Use this for initialization
	void Start () {
        Invoke("EnableFollowScript", 3f);
    }

    // Update is called once per frame
    void Update () {
		
	}

    void EnableFollowScript() {

        for (int i = 0; i < followPlayer.Length; i++) {

            // Every kid gets the same player transform; throws if nothing carries the player tag.
            followPlayer[i].target = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform;

        }
        
    }

}
