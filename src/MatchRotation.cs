/*
 * Every frame, copies the selected Euler angle axes of matchTransform onto this object, plus
 * offset, using either world or local angles.
 */
using UnityEngine;

public class MatchRotation : MonoBehaviour {

	public Transform matchTransform;
	public Vector3 offset;
	public bool worldRotation = true;
	public bool matchX = true;
	public bool matchY = true;
	public bool matchZ = true;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(worldRotation){
			// Unmatched axes keep this object's current angle; a matched axis becomes source plus
			// offset, so a source y of 90 with offset.y 10 gives 100.
			Vector3 angles = transform.eulerAngles;
			
			if(matchX)
				angles.x = matchTransform.eulerAngles.x + offset.x;
			if(matchY)
				angles.y = matchTransform.eulerAngles.y + offset.y;
			if(matchZ)
				angles.z = matchTransform.eulerAngles.z + offset.z;
				
			transform.eulerAngles = angles;
		}
		else {
			// Local angles are measured against each object's own parent.
			Vector3 angles = transform.localEulerAngles;
			
			if(matchX)
				angles.x = matchTransform.localEulerAngles.x + offset.x;
			if(matchY)
				angles.y = matchTransform.localEulerAngles.y + offset.y;
			if(matchZ)
				angles.z = matchTransform.localEulerAngles.z + offset.z;
				
			transform.localEulerAngles = angles;
		}
	}
}
