/*
 * Helicopter phases, which ChoppahScript advances in declaration order.
 */
using System;

[Serializable]
public enum ChoppahState {
	Wait,
	Rescue,
	Land,
	Liftoff,
	Escape,
	End,
}
