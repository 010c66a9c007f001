/*
 * An enemy that, once the game has started, turns to face the Player-tagged object while it is
 * within range. It fires at the player within fireRange, at most once per firingRate seconds. It
 * always walks forward at speed, so facing the player steers it toward them. A Hit destroys it.
 */
using System;
using UnityEngine;

[Serializable]
public class SoldierScript : MonoBehaviour {
	public SoldierScript() {
	}
	
	public virtual void Start() {
		this.rangeSquared = this.range * this.range;
		this.fireRangeSquared = this.fireRange * this.fireRange;
		this.target = GameObject.FindWithTag("Player");
	}
	
	public virtual void Update() {
		if (StateManager.instance.Started == 0) {
			return;
		}
		// The CharacterController is fetched every frame and must be on this object for SimpleMove
		// below.
		var controller = (CharacterController)transform.GetComponent(typeof(CharacterController));
		if (this.CanSee(this.target)) {
			this.tpos = this.target.transform.position;
			this.moveDirection = this.tpos - this.transform.position;
			this.moveDirection = this.moveDirection.normalized * this.speed * Time.deltaTime;
			this.transform.LookAt(this.tpos, Vector3.up);
			if (this.InRange(this.target)) {
				this.Fire();
			}
		}
		var forward = transform.TransformDirection(Vector3.forward);
		// SimpleMove takes a speed in units per second and applies gravity itself, so no deltaTime
		// scaling is needed.
		controller.SimpleMove(forward * speed);
	}
	
	public virtual bool InRange(GameObject target) {
		if (!target) {
			return false;
		}
		Vector3 targetPosition = target.transform.position;
		Vector3 diff = targetPosition - this.transform.position;
		this.targetRange = diff.sqrMagnitude;
		// Compares against the squared value from Start; fireRange 10 fires only within 100
		// squared units.
		return this.targetRange <= this.fireRangeSquared;
	}
	
	public virtual bool CanSee(GameObject target) {
		if (!target) {
			return false;
		}
		Vector3 targetPosition = target.transform.position;
		Vector3 diff = targetPosition - this.transform.position;
		this.targetRange = diff.sqrMagnitude;
		return this.targetRange <= this.rangeSquared;
	}
	
	public virtual void Fire() {
		// firingRate is in whole seconds; lastFired starts at 0, so the first shot can come once
		// game time passes firingRate.
		if (Time.time > this.lastFired + this.firingRate) {
			Rigidbody projectileClone = (Rigidbody)Instantiate(this.projectile, this.transform.position, this.transform.rotation);
			projectileClone.velocity = this.transform.TransformDirection(new Vector3(0, 0, this.bulletspeed));
			// Ignoring the root collider keeps the new projectile from hitting the soldier that
			// fired it.
			Physics.IgnoreCollision(projectileClone.collider, this.transform.root.collider);
			this.lastFired = Time.time;
		}
	}
	
	public virtual void Hit(float damage) {
		// Any hit destroys the soldier regardless of damage.
		Destroy(this.gameObject);
	}
	
	public virtual void Main() {
	}
	
	private GameObject target;
	
	public Rigidbody projectile;
	
	public float speed;
	
	public float range;
	
	public float fireRange;
	
	public float bulletspeed;
	
	public int numberOfAttacks;
	
	public int firingRate;
	
	private Vector3 moveDirection;
	
	private Vector3 tpos;
	
	private float rangeSquared;
	
	private float fireRangeSquared;
	
	private float targetRange;
	
	private float lastFired;
}
