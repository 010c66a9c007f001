/*
 * Each frame, projects the mouse onto the world, using the camera's height as screen depth. It
 * turns fpc to face that point and moves marker onto it.
 */
using System;
using UnityEngine;

[Serializable]
public class LookAtMouse : MonoBehaviour {
	public LookAtMouse() {
	}
	
	public virtual void Update() {
		this.cameraDif = this.camera.transform.position.y;
		this.mouseX = (int)Input.mousePosition.x;
		this.mouseY = (int)Input.mousePosition.y;
		this.worldPos = this.camera.ScreenToWorldPoint(new Vector3(this.mouseX, this.mouseY, this.cameraDif));
		// Setting the point to fpc's own height keeps LookAt from tilting it up or down.
		this.worldPos.y = this.fpc.transform.position.y;
		this.fpc.transform.LookAt(this.worldPos, Vector3.up);
		this.marker.transform.position = this.worldPos;
	}
	
	public virtual void Main() {
	}
	
	private Vector3 worldPos;
	
	private int mouseX;
	
	private int mouseY;
	
	private float cameraDif;
	
	public GameObject fpc;
	
	public GameObject marker;
}
