/*
 * Moves the player through CharacterMotor while alive. After the first Hit, it runs a five-second
 * death sequence that raises the camera and then shows the dead message. In the end state, a tap
 * or space reloads scene 0. Nothing runs until StateManager's Started flag is set.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterMotor))]
public class PlayerController : MonoBehaviour {
	public PlayerController() {
		this.state = PlayerState.Alive;
	}
	
	public virtual void Awake() {
		this.motor = (CharacterMotor)this.GetComponent(typeof(CharacterMotor));
	}
	
	public virtual void Update() {
		if (StateManager.instance.Started == 0) {
			return;
		}
		if (this.state == PlayerState.Alive) {
			Vector3 directionVector = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			if (directionVector != Vector3.zero) {
				// Input is normalized, then scaled by its capped length squared, giving finer
				// control near centre; (0.3, 0, 0.4) has length 0.5 and becomes length 0.25.
				float directionLength = directionVector.magnitude;
				directionVector = directionVector / directionLength;
				directionLength = Mathf.Min(1, directionLength);
				directionLength *= directionLength;
				directionVector *= directionLength;
			}
			// Rotating by the player's rotation makes movement relative to the direction the
			// player faces.
			this.motor.inputMoveDirection = this.transform.rotation * directionVector;
			this.motor.inputJump = Input.GetButton("Jump");
		}
		if (this.state == PlayerState.Dead) {
			float t = Time.time - this.dieTime;
			// Camera height rises from 100 to 500 over five seconds; at t = 2.5 it is 300.
			this.cam.SendMessage("SetHeight", Mathf.Lerp(100, 500, t / 5));
			if (t >= 5) {
				this.state = PlayerState.End;
				this.cam.SendMessage("DeadMessage");
			}
		}
		if (this.state == PlayerState.End && (Input.touchCount == 1 || Input.GetKeyDown("space"))) {
			Application.LoadLevel(0);
		}
	}
	
	public virtual void Hit(float damage) {
		// Only the first hit counts, so later hits neither change state nor reset dieTime; damage
		// is ignored.
		if (this.state == PlayerState.Alive) {
			this.dieTime = Time.time;
			this.state = PlayerState.Dead;
		}
	}
	
	public virtual void Main() {
	}
	
	private PlayerState state;
	
	private CharacterMotor motor;
	
	public GameObject cam;
	
	private float dieTime;
}
