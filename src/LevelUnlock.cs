using UnityEngine;

public class LevelUnlock : MonoBehaviour
{
    public GameObject unlockDialog;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void onContinuedPressed()
    {
        // Slides the dialog 1000 units left, off screen, over 0.25 s; it stays active.
        LeanTween.moveLocalX(unlockDialog, -1000, 0.25f);
    }
}
