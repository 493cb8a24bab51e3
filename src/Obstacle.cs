/*
 * A path-moving obstacle that uses the base mover's behaviour unchanged.
 */
using UnityEngine;

public class Obstacle : LinePathMover {
	
}
