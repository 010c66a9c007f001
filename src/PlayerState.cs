/*
 * Player states, moved only from Alive to Dead to End by PlayerController.
 */
using System;

[Serializable]
public enum PlayerState {
	Alive,
	Dead,
	End,
}
