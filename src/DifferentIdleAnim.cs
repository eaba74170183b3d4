/*
 * Two seconds after Start, sets a random idle blend value on the animator.
 */
using UnityEngine;

public class DifferentIdleAnim : MonoBehaviour {

	public Animator anim;

	void Start () {
		Invoke("SetIdleAnim", 2.0f);
	}
	
	void Update () {
	
	}

	void SetIdleAnim() {
		// The integer overload of Random.Range excludes its upper bound, so Translate gets 0, 1 or
		// 2.
		anim.SetFloat("Translate", Random.Range(0, 3));
	}
}
