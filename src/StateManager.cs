/*
 * Holds the Started flag that IntroScript sets and the player, door and soldier scripts poll. Main
 * fills the static instance by searching the scene, and OnApplicationQuit clears it.
 */
using System;
using UnityEngine;

[Serializable]
public class StateManager : MonoBehaviour {
	public static StateManager instance;
	
	public StateManager() {
	}
	
	public virtual void OnApplicationQuit() {
		instance = null;
	}
	
	public virtual void Main() {
		instance = (StateManager)FindObjectOfType(typeof(StateManager));
		if (instance == null) {
			Debug.Log("Could not locate a StateManager object. You have to have exactly one StateManager in the scene.");
		}
	}
	
	public int Started;
}
