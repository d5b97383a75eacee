/*
 * Fire1 plays the Knock animation only while something stays inside this trigger and the camera's
 * forward ray, within 100 units, hits myCollider.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {

	public BoxCollider myCollider;
	public Animator myAnimator;

	private bool readyToBeKnockedOn;

	// Use this for initialization
	void Start () {
		readyToBeKnockedOn = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(readyToBeKnockedOn)
		{
			if(Input.GetButtonDown("Fire1"))
			{
				myAnimator.SetTrigger("Knock");
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
			// This is reset on every stay call, so looking away from the door while still inside
			// the trigger stops knocking.
			readyToBeKnockedOn = false;

			Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
			
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 100f))
			{
				if(hit.collider	== myCollider)
				{
					readyToBeKnockedOn = true;
				}
			}
	}

	void OnTriggerExit()
	{
		readyToBeKnockedOn = false;
	}
}
