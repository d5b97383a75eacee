/*
 * Rotates the skybox about its up axis by Time.deltaTime degrees on frames whose count is a
 * multiple of rotationSpeed.
 */
using UnityEngine;

public class SkyboxScript : MonoBehaviour {

	public GameObject skybox;
	public float rotationSpeed;
	private float currentRotation;
	
	// Update is called once per frame
	void Update () {
		if(Time.frameCount % rotationSpeed == 0)
		{
			currentRotation += 1;
			currentRotation %= 360;
			skybox.transform.Rotate(Vector3.up * Time.deltaTime);
		}
	}
}
