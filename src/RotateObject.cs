using UnityEngine;

public class RotateObject : MonoBehaviour {

	public bool flagRotate;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Turns 5 degrees per frame about its own z axis while flagRotate is false.
		if(!flagRotate)
		transform.RotateAround(transform.position, Vector3.forward, 5);

	}
}
