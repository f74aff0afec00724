using UnityEngine;

public class MinimapCamera : MonoBehaviour {

	/// <summary>
	/// Both rates are applied per pixel of change in finger distance.
	/// </summary>
	private float perspectiveZoomSpeed = 0.2f;        // The rate of change of the field of view in perspective mode.
	private float orthoZoomSpeed = 0.2f;        // The rate of change of the orthographic size in orthographic mode.

	/// <summary>
	/// Pinch zoom: fingers moving together enlarge the view and moving apart shrink it. Exactly two
	/// touches are required; three or more do nothing.
	/// </summary>
	void Update()
	{
		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			// Example: fingers now 300 px apart, previously 320, give a difference of 20. The
			// orthographic size then grows by 4.
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			// ... change the orthographic or field of view
			if (GetComponent<Camera>().orthographic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
				
				// Make sure the orthographic size never drops below zero.
				GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, 0.1f);
			}
			else
			{
				// ... change the field of view based on the change in distance between the touches.
				GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
				
				// Clamp the field of view to make sure it's between 30 and 100.
				GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, 30f, 100f);
			}
		}
	}
}
