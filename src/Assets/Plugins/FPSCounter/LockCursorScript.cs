/*
 * Left mouse button locks and hides the cursor; Escape only unlocks it and leaves it hidden.
 */
using UnityEngine;

public class LockCursorScript : MonoBehaviour 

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
		}
	}
}
