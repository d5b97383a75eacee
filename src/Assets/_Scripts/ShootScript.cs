/*
 * Fires a beam along the object's up axis on every frame Fire1 is held, once more than shotDelay
 * seconds have passed since the last beam frame. Update gates the start and mutes zangAudio; the
 * FireLaser coroutine unmutes it and spawns zangyShot each frame.
 */
using UnityEngine;
using System.Collections;

public class ShootScript : MonoBehaviour {
	public GameObject zangyShot;
	public AudioSource zangAudio;
	public float shotDelay;
	private bool shotReady;
	private float savedTime;

	AudioSource laserAudio;
	
	// Use this for initialization
	void Start () {
		shotReady = false;
		savedTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - savedTime > shotDelay)
		{
			shotReady = true;
		}
		else
		{
			shotReady = false;
		}

		if(Input.GetButtonDown("Fire1") && shotReady)
		{
			// Stopping by name first keeps just one FireLaser loop running.
			StopCoroutine("FireLaser");
			StartCoroutine("FireLaser");
		}
		else
		{
			zangAudio.volume = 0;
		}
	}

	IEnumerator FireLaser()
	{
		while(Input.GetButton("Fire1"))
		{
			zangAudio.volume = 1;

			Vector3 shotPos = transform.forward;
			float shotScale = 0;

			Ray ray = new Ray(transform.position, transform.up);
			Debug.DrawRay(transform.position, transform.up, Color.cyan, 2, false);
			RaycastHit hit;

			if(Physics.Raycast(ray, out hit, 500))
			{
				// A hit at 10 units places the shot 5 units up the ray with a scale of 5.
				shotScale = hit.distance / 2;
				shotPos = transform.up.normalized * (hit.distance / 2);
			}

			Instantiate(zangyShot, transform.position + shotPos, transform.rotation);

			zangyShot.transform.localScale = new Vector3(0.5f, shotScale, 0.5f);
			shotReady = false;
			savedTime = Time.time;

			yield return null;
		}
	}
}
