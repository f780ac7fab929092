// Plain stand-in for the engine's standard first-person motor: each frame it walks its object through the
// CharacterController along the view's flat forward direction, at movement.maxForwardSpeed times the walking axis.
using UnityEngine;

public class CharacterMotorMovement {

	public float maxForwardSpeed = 3;

}

public class CharacterMotor : MonoBehaviour {

	public CharacterMotorMovement movement = new CharacterMotorMovement ();

	void Update () {
		Vector3 forward = Camera.main.transform.forward;
		forward.y = 0;
		gameObject.GetComponent<CharacterController> ().Move (forward.normalized * (Input.GetAxis ("Vertical") * movement.maxForwardSpeed * Time.deltaTime));
	}

}
