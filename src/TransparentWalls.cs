/*
 * Casts a 3D ray from this object toward the target each frame and gives whatever it hits first
 * the transparent material.
 */
using UnityEngine;

public class TransparentWalls : MonoBehaviour {
	public Transform target;
	public Material transmat;
	public Material origMat;
	public RaycastHit hit;
	Transform objectHit;
	bool checkHit;
	
	void Update(){
		// Draw ray
		
		Ray ray = new Ray(transform.position, target.transform.position - transform.position); 
		// The drawn ray stops at the target's distance, while the raycast itself has no length
		// limit.
		Debug.DrawRay(ray.origin, ray.direction * (target.position - transform.position).magnitude); 
		if (Physics.Raycast(ray,out hit)){
			if (objectHit != hit.transform && objectHit == null)
			{
				objectHit = hit.transform;
				
			}
			objectHit = hit.transform;
			objectHit.GetComponent<MeshRenderer>().material = transmat;
		}
		
	}
}
