/*
 * Declares a MovieClip subclass that adds no members or behaviour.
 */
using UnityEngine;

public class Hazard : MovieClip {
	
	public Hazard() {
	}
	
}
