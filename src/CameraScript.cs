/*
 * Retargets a SmoothFollow between the helicopter and two message objects, setting height and
 * distance for each. ChoppahScript and PlayerController call these methods through SendMessage.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraScript : MonoBehaviour {
	public CameraScript() {
	}
	
	public virtual void Update() {
	}
	
	public virtual void FollowChoppah() {
		this.smoothFollow.target = this.choppah.transform;
		this.smoothFollow.height = 50;
		this.smoothFollow.distance = 100;
	}
	
	public virtual void ToEnd() {
		this.smoothFollow.target = this.endmessage.transform;
		this.smoothFollow.height = 0;
		this.smoothFollow.distance = 50;
	}
	
	/// <summary>
	/// Changes only the height and leaves target and distance alone, so the death sequence can
	/// raise the camera a little every frame.
	/// </summary>
	public virtual void SetHeight(float height) {
		this.smoothFollow.height = height;
	}
	
	public virtual void DeadMessage() {
		this.smoothFollow.target = this.deadmessage.transform;
		this.smoothFollow.height = 0;
		this.smoothFollow.distance = 50;
	}
	
	public virtual void Main() {
	}
	
	public GameObject choppah;
	
	public SmoothFollow smoothFollow;
	
	public GameObject endmessage;
	
	public GameObject deadmessage;
}
