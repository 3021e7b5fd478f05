using UnityEngine;

public class JumpingRole : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		// Spins 20 degrees each frame about its own position, so the speed follows the frame rate.
		transform.RotateAround(transform.position,-Vector3.forward,20);
	}
}
