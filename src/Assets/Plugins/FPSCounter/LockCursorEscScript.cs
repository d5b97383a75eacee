/*
 * Left mouse button locks and hides the cursor; Escape releases and shows it, then loads scene 0.
 */
using UnityEngine;

public class LockCursorEscScript : MonoBehaviour 
{
	void Update ()
	{
		if(Input.GetMouseButton(0))
		{
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}

		if(Input.GetKeyDown("escape"))
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			Application.LoadLevel(0);
		}
	}
}
