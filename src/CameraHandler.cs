using System;
using UnityEngine;

public class CameraHandler : MonoBehaviour
{
	// Object to which camera is following
	public GameObject _refObject = null;
	
	// Offset for camera from reference object
	public Vector3 _camOffsetWithReferenceObject;

	// Camera following speed
	public float _followingSpeed = 1;
	
	private Vector3 mCamPosition;
	
	public GameObject bgPlane;
	#region Unity event functions
	
	// Function will be called first when component presesnt in scene...
	void Start()
	{
		mCamPosition = transform.position;
	}	
	
	// Update is called once per frame
	void Update()
	{
		if (_refObject == null)
			return;

		// Only x follows the target; y and z stay at the start position, and half the background
		// width keeps the runner left of centre.
		mCamPosition.x = (_refObject.transform.position.x + (bgPlane.transform.localScale.x/2)) ;

		// The Lerp factor scales with frame time, so higher speeds close the gap faster and a
		// factor above 1 snaps to the target.
		transform.position = 
			Vector3.Lerp(transform.position, mCamPosition, Time.deltaTime * _followingSpeed);
	}
	#endregion region
	
}
