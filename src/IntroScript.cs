/*
 * Plays an opening camera move. After delayTime, the object travels over five seconds from its
 * start to 100 units above the player, looking at it. It then enables LookAtMouse and
 * SmoothFollow, sets the Started flag the other scripts wait on, and disables itself.
 */
using System;
using UnityEngine;

[Serializable]
public class IntroScript : MonoBehaviour {
	public IntroScript() {
	}
	
	public virtual void Start() {
		this.target = GameObject.FindWithTag("Player");
		this.startpos = this.transform.position;
		this.targetpos = this.target.transform.position;
		this.targetpos.y = this.targetpos.y + 100;
		this.startVector = this.transform.up;
		this.targetVector = this.target.transform.forward;
		this.startTime = Time.time;
	}
	
	public virtual void Update() {
		// During the delay t is negative, and Lerp clamps the position to the start.
		float t = Time.time - this.delayTime - this.startTime;
		this.transform.position = Vector3.Lerp(this.startpos, this.targetpos, t / 5);
		// Slerp clamps t - 4 to 0..1, so the up vector holds its start value until the last
		// second, then swings to the player's forward.
		this.transform.LookAt(this.target.transform.position, Vector3.Slerp(this.startVector, this.targetVector, t - 4));
		if (t >= 5) {
			this.lookAtMouse.enabled = true;
			this.smoothFollow.enabled = true;
			StateManager.instance.Started = 1;
			this.enabled = false;
		}
	}
	
	public virtual void Main() {
	}
	
	private GameObject target;
	
	private Vector3 targetpos;
	
	private Vector3 startpos;
	
	private Vector3 startVector;
	
	private Vector3 targetVector;
	
	public SmoothFollow smoothFollow;
	
	public LookAtMouse lookAtMouse;
	
	public float delayTime;
	
	public float startTime;
}
