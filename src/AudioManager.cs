/*
 * Plays a random cough at a random pitch every five to eight seconds, but only while the game is
 * running.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	AudioSource[] coughs;
	float coughTimer = 5f;
	// Use this for initialization
	void Start () {
		coughs = new AudioSource[3];
		AudioSource[] allSources = GetComponents<AudioSource> ();
		for(byte i = 0; i < coughs.Length; i++) {
			// Index 0 is skipped, so the three coughs are the second to fourth AudioSources on
			// this object, and at least four must exist.
			coughs[i] = allSources[i+1];
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(CongregationManager.gameStarted) {
			CoughSounds();
		}
	}

	void CoughSounds () {
		coughTimer -= Time.deltaTime;
		if(coughTimer <= 0) {
			// Integer Random.Range excludes the upper bound, so this gives 0 to 2.
			byte whichCough = (byte) Mathf.Round(Random.Range(0,coughs.Length));

			coughs[whichCough].pitch = Random.Range(0.75f,1.25f);
			coughs[whichCough].PlayDelayed(0);
			coughTimer = Random.Range(5,8);
		}
	}
}
