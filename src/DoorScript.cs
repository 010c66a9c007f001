/*
 * Once StateManager reports the game started, spawns copies of spawnItem in front of this object
 * while the Player-tagged object is within range. Spawns happen at most spawnRate times per
 * second. The timer keeps counting down while the player is out of range, so one spawns at once
 * when the player comes close after a wait.
 */
using System;
using UnityEngine;

[Serializable]
public class DoorScript : MonoBehaviour {
	public DoorScript() {
	}
	
	public virtual void Start() {
		// Squared distances avoid a square root each frame; range 30 gives 900.
		this.rangeSquared = this.range * this.range;
		this.count = 0;
		// spawnRate 4 gives a 0.25 s interval; spawnRate 0 gives infinity, so nothing ever spawns.
		this.spawnTime = 1 / (float)this.spawnRate;
		this.timeout = this.spawnTime;
		this.target = GameObject.FindWithTag("Player");
	}
	
	public virtual void Update() {
		if (StateManager.instance.Started == 0) {
			return;
		}
		this.timeout -= Time.deltaTime;
		if (this.CanSee(this.target)) {
			this.tpos = this.target.transform.position;
			if (this.timeout < 0) {
				this.DoAttack();
			}
		}
	}
	
	public virtual bool CanSee(GameObject target) {
		// A missing or destroyed target counts as out of range.
		if (!target) {
			return false;
		}
		Vector3 targetPosition = target.transform.position;
		Vector3 diff = targetPosition - this.transform.position;
		this.targetRange = diff.sqrMagnitude;
		return this.targetRange <= this.rangeSquared;
	}
	
	public virtual void DoAttack() {
		this.count++;
		Vector3 newPos = this.transform.position + this.transform.forward * 10;
		// The spawn sits 10 units along this object's forward axis but keeps the prefab's own
		// height.
		newPos.y = this.spawnItem.position.y;
		Instantiate(this.spawnItem, newPos, this.transform.rotation);
		this.timeout = this.spawnTime;
	}
	
	public virtual void Main() {
	}
	
	private GameObject target;
	
	public float range;
	
	public Transform spawnItem;
	
	public int spawnRate;
	
	private Vector3 tpos;
	
	private float spawnTime;
	
	private float timeout;
	
	private float rangeSquared;
	
	private float targetRange;
	
	private int count;
}
