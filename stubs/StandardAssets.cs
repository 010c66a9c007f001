// Stand-ins for the two Standard Assets scripts that src/ uses, SmoothFollow and CharacterMotor: the fields that src/ sets, doing their work simply.
using System;
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float height, distance;

	public void LateUpdate() {
		// Snaps at once; Standard Assets' SmoothFollow damps movement.
		transform.position = target.position + new Vector3(0, height, -distance);
		transform.LookAt(target.position, Vector3.up);
	}
}

public class CharacterMotor : MonoBehaviour {
	public Vector3 inputMoveDirection;
	public bool inputJump;
	float ground, lift;

	public void Start() => ground = transform.position.y;

	public void Update() {
		var p = transform.position + inputMoveDirection * 10 * Time.deltaTime;
		if (inputJump && p.y <= ground) lift = 10;
		lift -= 10 * Time.deltaTime;
		p.y = Math.Max(ground, p.y + lift * Time.deltaTime);
		transform.position = p;
	}
}
