using UnityEngine;

public class CandyCornScript : MonoBehaviour {

	public float noisedValue; // This value is set by the CandyCornArrayScript each frame. The value is in between 0 and 1 due to its nature of being a Perlin Noise.
	public float minimumSize, maximumSize; // Will store our minmum and maximum scale of our CandyCorn. We will use this information in conjunction with our noisedValue, in order to determine how big or small our CandyCorn will become.
	public float chanceNotToCollide; // We compare Random.Range(0, 1) to this each frame. If it is >=, we flip our collider status.
	public float chanceNotToPlayAudio; // We compare Random.Range(0, 1) to this each frame. If it is >=, we will play audio, otherwise we won't.
	private bool doNotPlayAudio; // If the random value is below chanceNotToPlayAudio, then we are randomly not going to play audio. This is a nice randomization technique I like to use often, in order to establish chance.

	AudioSource myAudioSource; // For use in the OnCollision() methods, and to decrease calls to GetComponent in Unity, we declare this only once, in Start().
	MeshCollider myCollider; // For use with the OnCollision() methods, mostly, but can be used for enabling and diabling the Collider on the go.
	
	// Use this for initialization
	void Start () {
		myAudioSource = GetComponent<AudioSource>(); // We assign myAudioSource the AudioSource of the Candy Corn.
		// Update and the collision handlers use both cached components without checks, so the
		// object needs an AudioSource and a MeshCollider.
		myCollider = GetComponent<MeshCollider>(); // We assign myCollider the MeshCollider of the Candy Corn. Originally it was a Box Collider, but box colliders couldn't determine the collide contacts, which was annoying.
	}
	
	// Update is called once per frame
	void Update () {
		// Example: noise 0.5 with sizes 1 and 3 gives a uniform scale of 2.
		float mySize = MyMath.Map(noisedValue, 0, 1, minimumSize, maximumSize); // We use perlin noise to determine how big and small we will be. We do this by mapping the noise from 0 to 1 onto the min size and max size we inputted before.
		transform.localScale = new Vector3(mySize, mySize, mySize); // Set the scale of the Candy Corn GameObject, since we want a nice looking textured mesh.
		// Example: a scale of 2 puts the corn at height 1.4, which replaces the height the array
		// set.
		Vector3 newPosition = new Vector3(transform.localPosition.x, transform.localScale.y * 0.7f, transform.localPosition.z); // We need to calculate the our new position, since when we scale the GameObject, it goes both up and down. We only want up.
		transform.localPosition = newPosition; // Set the new position of the Candy Corn.

		float chance = Random.Range(0f, 1f); // Now we want to determine if we should have a chance of turning our collider off or on in a frame. So, we need a random value first.
		// This toggles the collider instead of setting it. With chanceNotToCollide 0.99, about one
		// frame in a hundred flips it. The range includes 1, so a value of 1 can still flip it.
		if (chance >= chanceNotToCollide) { // If the random float we get in a frame is >= our static, hardcoded percentage of not collidiing each frame...
			myCollider.enabled = !myCollider.enabled; // ...then we flip the collider state. This way, there will be a tiny chance we will fall through this platform each frame, or land on it.
		}
		
		// The audio choice is rolled again every frame, so each collision callback uses the result
		// of the latest frame.
		chance = Random.Range(0f, 1f); // Get a new random value for this next chance.
		if (chance >= chanceNotToPlayAudio) { // If the random float we get in a frame is >= to our static, hardcoded precentage of not playing audio each frame...
			doNotPlayAudio = false; // ...we will now play audio.
		} else {
			doNotPlayAudio = true; // Not play said audio. 
		}
	}

	// Three collision detection methods are implemented. OnCollisionStay() is only when colliding with stable objects, it seems.
	void OnCollisionEnter() {
		if(!doNotPlayAudio) { // Ooooh kay, are we playing audio?
			// Noise 0.5 gives pitch 0, and noise below 0.5 gives a negative pitch.
			float pitch = MyMath.Map(noisedValue, 0, 1, -3f, 3f); // It so, lets get our noisedValue in the form of -3 to 3. Unity likes it that way when setting audio pitches.
			myAudioSource.pitch = pitch; // Set the pitch of this AudioSource source to the pitch of this Candy Corns.
			// Stop then Play makes every allowed hit start the clip from its beginning.
			myAudioSource.Stop(); // We stop it in case our CandyCorn mp3, or wav file, or whatever, is still playing.
			myAudioSource.Play(); // Now we can play it.
		}
	}

	/// <summary>
	/// This runs on every physics step while contact lasts, so the clip can restart on each step.
	/// </summary>
	void OnCollisionStay() {
		if(!doNotPlayAudio) {
			float pitch = MyMath.Map(noisedValue, 0, 1, -3f, 3f);
			myAudioSource.pitch = pitch;
			myAudioSource.Stop();
			myAudioSource.Play();
		}
	}

	void OnCollisionExit() {
		if(!doNotPlayAudio) {
			float pitch = MyMath.Map(noisedValue, 0, 1, -3f, 3f);
			myAudioSource.pitch = pitch;
			myAudioSource.Stop();
			myAudioSource.Play();
		}
	}
}
