/*
 * Holds one congregant's age, conservativeness, happiness and donation, reacts to the priest's
 * responses, and walks the congregant out when happiness runs out. CongregationManager sets the
 * traits, calls HappinessCalculations for each response and drains happiness over time. Update
 * notices when happiness is at or below zero and starts LeaveChurch once. The trigger with the
 * doors then destroys the object at the end of the walk.
 */
using UnityEngine;
using System.Collections;

public class CongregantBehaviour : MonoBehaviour {
	public float age;
	public float conservativeness;
	static float happinessModifier = 0.1f;
	public float happiness = 0f;
	public byte donationvalue;
	public bool rareType;
	public bool leaving;
	ParticleSystem happyParticleSystem;
	ParticleSystem sadParticleSystem;

	// Use this for initialization
	void Start () {
		happyParticleSystem = transform.FindChild("Happy Particles").GetComponent<ParticleSystem>();
		sadParticleSystem = transform.FindChild("Sad Particles").GetComponent<ParticleSystem>();
 	}
	
	// Update is called once per frame
	void Update () {
		if(happiness <= 0 && !leaving)
		{
			StartCoroutine(LeaveChurch());
			// The flag stops the coroutine from starting again on later frames, and
			// CongregationManager also leaves this congregant out of the final score.
			leaving = true;
		}
	}

	void OnTriggerEnter2D(Collider2D colliderCheck) {
		if(colliderCheck.tag == "Doors") {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Moves one unit right, turns 90 degrees clockwise, goes to the aisle waypoint, turns again
	/// and heads for the leave waypoint, all at two units per second. MoveTowards lands exactly on
	/// its target, so each loop ends.
	/// </summary>
	IEnumerator LeaveChurch() {
		Vector3 nextPosition = transform.localPosition + Vector3.right;

		while(transform.localPosition != nextPosition) {
			transform.localPosition = Vector2.MoveTowards (transform.localPosition, nextPosition, Time.deltaTime * 2);
			yield return null;
		}

		// Waypoints are found as children of this congregant's parent, so each parent must hold
		// both named waypoints.
		nextPosition = transform.parent.FindChild("Aisle Waypoint").transform.position;
		transform.Rotate(0,0,-90);

		while (transform.position != nextPosition) {
			transform.position = Vector2.MoveTowards(transform.position, nextPosition, Time.deltaTime * 2);
			yield return null;
		}
		
		nextPosition = transform.parent.FindChild("Leave Waypoint").transform.position;
		transform.Rotate(0,0,-90);

		
		while (transform.position != nextPosition) {
			transform.position = Vector2.MoveTowards(transform.position, nextPosition, Time.deltaTime * 2);
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Picks the congregant's quadrant from the signs of age and conservativeness, then checks the
	/// signs of the response's x and y for one pattern that pleases and one that upsets. Any other
	/// pattern changes nothing. The amount is (|age| + |x|) * 0.1, and y only decides the
	/// direction. For example, age -20 with a response of x -10 and y -5 adds 3.0 and emits happy
	/// particles.
	/// </summary>
	public void HappinessCalculations(Vector2 responseValues) {
		if(age <= 0 && conservativeness <= 0 ) {   // If young and liberal
			if (responseValues.x <= 0 && responseValues.y <= 0 ) { // Respond in a liberal way
				print ("Happy young liberal");
				happiness += (Mathf.Abs(age) + Mathf.Abs(responseValues.x)) * happinessModifier;
				happyParticleSystem.Emit(20);
			}
			else if (responseValues.x > 0 && responseValues.y > 0 ) { // Respond in a conservative way
				print ("Sad young liberal");
				happiness -= (Mathf.Abs(age) + Mathf.Abs(responseValues.x)) * happinessModifier;
				sadParticleSystem.Emit(20);
			}
		}

		else if (age <= 0 && conservativeness > 0 ) { // If young and conservative
			if (responseValues.x <= 0 && responseValues.y > 0 ) { // Respond in a liberal way
				print ("Happy young conservative");
				happiness += (Mathf.Abs(age) + Mathf.Abs(responseValues.x)) * happinessModifier;
				happyParticleSystem.Emit(20);
			}
			else if (responseValues.x > 0 && responseValues.y <= 0 ) { // Respond in a conservative way
				print("Sad young conservative");
				happiness -= (Mathf.Abs(age) + Mathf.Abs(responseValues.x)) * happinessModifier;
				sadParticleSystem.Emit(20);
			}
		}

		else if (age > 0 && conservativeness <= 0 ) { // If old and liberal
			if (responseValues.x > 0 && responseValues.y <= 0 ) { // Respond in a liberal way
				print ("Happy old liberal");
				happiness += (Mathf.Abs(age) + Mathf.Abs(responseValues.x)) * happinessModifier;
				happyParticleSystem.Emit(20);
			}
			else if (responseValues.x <= 0 && responseValues.y > 0 ) { // Respond in a conservative way
				print ("Sad old liberal");
				happiness -= (Mathf.Abs(age) + Mathf.Abs(responseValues.x)) * happinessModifier;
				sadParticleSystem.Emit(20);
			}
		}

		else if (age > 0 && conservativeness > 0 ) { // If old and conservative
			if (responseValues.x > 0 && responseValues.y > 0 ) { // Respond in a liberal way
				print ("Happy old conservative");
				happiness += (Mathf.Abs(age) + Mathf.Abs(responseValues.x)) * happinessModifier;
				happyParticleSystem.Emit(20);
			}
			else if (responseValues.x <= 0 && responseValues.y <= 0) { // Respond in a conservative way
				print ("Sad old conservative");
				happiness -= (Mathf.Abs(age) + Mathf.Abs(responseValues.x)) * happinessModifier;
				sadParticleSystem.Emit(20);
			}
		}
	}
}
