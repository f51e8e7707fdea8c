using UnityEngine;

public class AnimatePriest : MonoBehaviour {
	private float timer = 1.0f;
	private bool rotatedLeft = false;
	void Update() {
		timer -= Time.deltaTime;
		if(timer <= 0) {
			RotatePriest();
		} 
	}
	void RotatePriest() {
		// Integer Range excludes the upper bound, so the next turn comes after 2, 3 or 4 seconds.
		timer = Random.Range(2,5);
		if (rotatedLeft) {	// Rotate 90 degrees to the right
			transform.Rotate (Vector3.forward * 90);
		}
		else{				// Rotate 90 degrees to the left
			transform.Rotate(Vector3.forward * -90);
		}
		rotatedLeft = !rotatedLeft;
	}
}
