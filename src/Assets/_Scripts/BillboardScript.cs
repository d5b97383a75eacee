/*
 * Each physics step aims the object at the camera position minus their height difference, or plus
 * it when flip is set.
 */
using UnityEngine;

public class BillboardScript : MonoBehaviour {

	public bool flip;

	void FixedUpdate()
	{
		Vector3 look = Camera.main.transform.position - transform.position;
		if(flip)
			look *= -1f;
		look.x = 0f;
		look.z = 0f;
		print(look);
		transform.LookAt(Camera.main.transform.position - look);
	}
}
