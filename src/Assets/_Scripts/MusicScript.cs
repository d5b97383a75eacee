using UnityEngine;

public class MusicScript : MonoBehaviour {

	public float chanceToPause; // This is a small, static percentage (scale of 0-1) used to pause a audio source each frame.
	public float chanceToUnpause; // Same goes for when we want unpause it, but our chance to unpause will only be applied when the audio source is already paused.
	AudioSource myAudioSource; // We need a reference to the audio source, and we will cache it in Start().

	// Use this for initialization
	void Start () {
		myAudioSource = GetComponent<AudioSource>(); // Cache our audio source.
	}
	
	// Update is called once per frame
	void Update () {
		// A single roll serves both tests: the pause test while playing, and the unpause test
		// otherwise.
		float chance = Random.Range(0f, 1f); // Each frame, lets roll the die for said chance to pause, or to unpause our audio source.
		// isPlaying is also false when the source was never started or has finished, so the
		// unpause roll runs in those states too.
		if (myAudioSource.isPlaying) { // If our source is already plahying audio...
			if (chance <= chanceToPause) { // Is our random float <= our static hardcoded float for chance to pause?
				myAudioSource.Pause(); // Then lets pause this bad boi.
			}
		} else if (chance <= chanceToUnpause) { // If our audio source is already paused...then is our random float <= our static hardcoded float for chance to unpause?
			myAudioSource.UnPause(); // We want to unpause it in this scenario. WOOWOOWOOWOOWOOWOOWOOOWOW.
		}
	}
}
