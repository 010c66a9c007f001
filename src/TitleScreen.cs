/*
 * Loads scene 1 when exactly one finger touches or space is pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class TitleScreen : MonoBehaviour {
	public TitleScreen() {
	}
	
	public virtual void Update() {
		if (Input.touchCount == 1 || Input.GetKeyDown("space")) {
			Application.LoadLevel(1);
		}
	}
	
	public virtual void Main() {
	}
}
