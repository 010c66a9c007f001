/*
 * Pre-warms the particle emitter with twenty one-second simulation steps at start. It calls the
 * helicopter's Rescue once, the first time target enters its trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class SmokeFlare : MonoBehaviour {
	public SmokeFlare() {
	}
	
	public virtual void Start() {
		int i = 0;
		while (i < 20) {
			particleEmitter.Simulate(1);
			i++;
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		// callingChoppah is a once-only flag, so later entries send nothing.
		if (other.gameObject == this.target && this.callingChoppah == 0) {
			this.callingChoppah = 1;
			this.choppah.SendMessage("Rescue");
		}
	}
	
	public virtual void Main() {
	}
	
	public float initialTime;
	
	public ParticleEmitter emitter;
	
	public GameObject target;
	
	public GameObject choppah;
	
	private int callingChoppah;
}
