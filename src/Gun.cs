/*
 * On each Fire1 press, launches a projectile copy from this transform at speed units per second
 * along local forward. The copy ignores the root object's collider.
 */
using System;
using UnityEngine;

[Serializable]
public class Gun : MonoBehaviour {
	public Gun() {
		this.speed = 20;
	}
	
	public virtual void Update() {
		if (Input.GetButtonDown("Fire1")) {
			Rigidbody projectileClone = (Rigidbody)Instantiate(this.projectile, this.transform.position, this.transform.rotation);
			projectileClone.velocity = this.transform.TransformDirection(new Vector3(0, 0, this.speed));
			Physics.IgnoreCollision(projectileClone.collider, this.transform.root.collider);
		}
	}
	
	public virtual void Main() {
	}
	
	public Rigidbody projectile;
	
	public int speed;
}
