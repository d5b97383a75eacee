/*
 * Wanders within plus or minus 5 units on each axis, driven by Perlin noise, and spawns
 * short-lived candy corn copies pushed in random directions. The spawn rate adapts to the frame
 * rate that Update measures: the delay shrinks slowly while fps beats targetFrameRate and grows
 * quickly otherwise.
 */
using UnityEngine;

public class FountainScript : MonoBehaviour {

	public GameObject candyCorn;
	public float forceMultiplier;
	public float timeToLive;
	public float targetFrameRate;
	public float noiseTimeSpeed;

	private float xPosOffset, yPosOffset, zPosOffset;
	private float spawnDelay;
	private float fps;
	private float currentTime, savedTime;
	private float noiseTime;
	// Use this for initialization
	void Start () {
		currentTime = Time.time;
		savedTime = currentTime;
		spawnDelay = 0.001f;

		xPosOffset = Random.Range(-1000f, 1000f);
		yPosOffset = Random.Range(-1000f, 1000f);
		zPosOffset = Random.Range(-1000f, 1000f);
	}
	
	// Update is called once per frame
	void Update () {
		// This rate comes from the last frame's duration, so 0.02 s gives 50; FixedUpdate reads it
		// to tune spawnDelay.
		fps = 1/Time.deltaTime;
	}

	void FixedUpdate()
	{
		// Move our Fountain
		float x = Mathf.PerlinNoise(noiseTime + xPosOffset, 0);
		// Noise in 0..1 becomes -5..5, so 0.75 maps to 2.5.
		x = MyMath.Map(x, 0, 1, -5f, 5f);

		float y = Mathf.PerlinNoise(noiseTime + yPosOffset, 0);
		y = MyMath.Map(y, 0, 1, -5f, 5f);

		float z = Mathf.PerlinNoise(noiseTime + zPosOffset, 0);
		z = MyMath.Map(z, 0, 1, -5f, 5f);

		transform.localPosition = new Vector3(x, y, z);

		noiseTime += noiseTimeSpeed;

		// Spawn
		currentTime = Time.time;
		// FixedUpdate runs at a fixed rate, so at most one spawn happens per physics step, however
		// small spawnDelay gets.
		if(currentTime-savedTime >= spawnDelay)
		{
			print("Spawned!");
			Vector3 spawnPos = transform.position;
			spawnPos += new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), Random.Range(-5f, 5f));
			GameObject cc = (GameObject)Instantiate(candyCorn, transform.position, Random.rotation);
			Rigidbody ccRigidbody = cc.GetComponent<Rigidbody>();
			Vector3 yForce = new Vector3(0, Random.Range(-1, 1), 0);
			ccRigidbody.AddForce((Random.insideUnitSphere) * forceMultiplier);
			Destroy(cc, timeToLive);

			savedTime = currentTime;
		}

		// The steps are uneven: from 0.1, one slow step raises the delay to 0.15, while bringing
		// it back down takes 50 fast steps.
		if(fps > targetFrameRate)
		{
			spawnDelay -= 0.001f;
		}
		else
		{
			spawnDelay += 0.05f;
		}

		spawnDelay = Mathf.Clamp(spawnDelay, 0.001f, 1);

		print(spawnDelay);

	}
}
