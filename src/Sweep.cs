/*
 * Swings the object about the vertical axis, range degrees either side of its starting rotation,
 * taking time seconds per pass.
 */
using System;
using UnityEngine;

[Serializable]
public class Sweep : MonoBehaviour {
	public Sweep() {
	}
	
	public virtual void Start() {
		this.startAngle = this.transform.rotation * Quaternion.Euler(0, -this.range, 0);
		this.endAngle = this.transform.rotation * Quaternion.Euler(0, this.range, 0);
	}
	
	public virtual void Update() {
		// PingPong runs 0 to time and back, so i runs 0 to 1 and back; time 2 at Time.time 3 gives
		// 1 / 2 = 0.5.
		float i = Mathf.PingPong(Time.time, this.time) / this.time;
		this.transform.rotation = Quaternion.Slerp(this.startAngle, this.endAngle, i);
	}
	
	public virtual void Main() {
	}
	
	public float range;
	
	public float time;
	
	private Quaternion startAngle;
	
	private Quaternion endAngle;
}
