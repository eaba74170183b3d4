using UnityEngine;

public class WayPoint : MonoBehaviour {

	/// <summary>
	/// Wait time at this patrol point; units are not fixed here.
	/// </summary>
	public float waitTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
