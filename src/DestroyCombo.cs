using UnityEngine;

public class DestroyCombo : MonoBehaviour {

    public float delayToDestroy = 2.0f;

	// Use this for initialization
	void Start () {
        
        // Removes this whole GameObject delayToDestroy seconds after Start, in scaled time.
        Invoke("DestroyMe", delayToDestroy);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void DestroyMe() {

        Destroy(gameObject);

    }

}
