/*
 * Replaces the hidden system cursor with cursorImage, drawn at the pointer on each GUI pass.
 */
using UnityEngine;

public class MouseCurser : MonoBehaviour
{
	public Texture cursorImage;

	#region Unity event functions

	void Update()
	{
	
	}

	void Start()
	{
		Screen.showCursor = false;
	}
	
	void OnGUI()
	{
		Vector3 position = Input.mousePosition;
		// Mouse y counts from the bottom and GUI y from the top.
		Rect rect = new Rect(position.x, Screen.height - position.y, cursorImage.width, cursorImage.height);
		GUI.Label(rect, cursorImage);
	}
	#endregion region
}
