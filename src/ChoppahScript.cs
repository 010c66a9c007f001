/*
 * Drives the helicopter through a timed sequence. It stays idle until Rescue arrives, flies to a
 * point 50 units above the target, descends and turns onto it, and rises again. It then flies to
 * the end point and waits for a tap or space to reload scene 0. Each phase interpolates from
 * startTime and resets it when done. The phase checks are separate ifs, so a new phase starts in
 * the same frame. The camera is retargeted by messages at liftoff and on arrival.
 */
using System;
using UnityEngine;

[Serializable]
public class ChoppahScript : MonoBehaviour {
	public virtual void Start() {
		this.startPos = this.transform.position;
		this.state = ChoppahState.Wait;
		this.startRot = this.transform.rotation;
		// Rotations and the end position are captured once here, but Land and Liftoff read the
		// target's position live each frame.
		this.targetRot = this.target.transform.rotation;
		this.endRot = this.endPoint.transform.rotation;
		this.endPos = this.endPoint.transform.position;
	}
	
	public virtual void Update() {
		if (this.state == ChoppahState.Wait) {
			return;
		}
		if (this.state == ChoppahState.Rescue) {
			float t = Time.time - this.startTime;
			// Lerp clamps t / 5 to 1, so the helicopter rests at the hover point once five seconds
			// pass.
			this.transform.position = Vector3.Lerp(this.startPos, this.targetPos, t / 5);
			if (t >= 5) {
				this.startTime = Time.time;
				this.state = ChoppahState.Land;
			}
		}
		if (this.state == ChoppahState.Land) {
			float t = Time.time - this.startTime;
			this.transform.position = Vector3.Lerp(this.targetPos, this.target.transform.position, t / 5);
			this.transform.rotation = Quaternion.Slerp(this.startRot, this.targetRot, t / 5);
			// Land lasts eight seconds while its motion ends at five, holding the helicopter on
			// the target for three seconds before liftoff.
			if (t >= 8) {
				this.startTime = Time.time;
				this.state = ChoppahState.Liftoff;
				this.cam.SendMessage("FollowChoppah");
			}
		}
		if (this.state == ChoppahState.Liftoff) {
			float t = Time.time - this.startTime;
			this.transform.position = Vector3.Lerp(this.target.transform.position, this.targetPos, t / 5);
			if (t >= 5) {
				this.startTime = Time.time;
				this.state = ChoppahState.Escape;
			}
		}
		if (this.state == ChoppahState.Escape) {
			float t = Time.time - this.startTime;
			this.transform.position = Vector3.Lerp(this.targetPos, this.endPos, t / 5);
			this.transform.rotation = Quaternion.Slerp(this.targetRot, this.endRot, t / 5);
			if (t >= 5) {
				this.startTime = Time.time;
				this.state = ChoppahState.End;
				this.cam.SendMessage("ToEnd");
			}
		}
		if (this.state == ChoppahState.End && (Input.touchCount == 1 || Input.GetKeyDown("space"))) {
			Application.LoadLevel(0);
		}
	}
	
	public ChoppahScript() {
	}
	
	public virtual void Rescue() {
		this.targetPos = this.target.transform.position;
		// The hover point is taken when Rescue is called; Rescue, Liftoff and Escape all pass
		// through it.
		this.targetPos.y = this.targetPos.y + 50;
		this.startTime = Time.time;
		this.state = ChoppahState.Rescue;
	}
	
	public virtual void Main() {
	}
	
	private ChoppahState state;
	
	private float startTime;
	
	private Vector3 targetPos;
	
	private Vector3 startPos;
	
	private Vector3 endPos;
	
	private Quaternion endRot;
	
	private Quaternion targetRot;
	
	private Quaternion startRot;
	
	public GameObject target;
	
	public GameObject cam;
	
	public GameObject endPoint;
}
