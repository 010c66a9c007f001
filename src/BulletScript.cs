/*
 * Destroys the projectile after lifeTime seconds or on its first collision.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletScript : MonoBehaviour {
	public BulletScript() {
		lifeTime = 1;
	}
	
	public virtual void Start() {
		Destroy(this.gameObject, this.lifeTime);
	}
	
	public virtual void OnCollisionEnter(Collision collision) {
		ContactPoint contact = collision.contacts[0];
		// Sends Hit with damage 0 up the first contact's hierarchy; objects without a Hit method
		// ignore it.
		contact.otherCollider.SendMessageUpwards("Hit", 0, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
	
	public virtual void Main() {
	}
	
	public float lifeTime;
}
