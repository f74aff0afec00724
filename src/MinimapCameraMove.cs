/*
 * Pans an orthographic minimap camera with a one-finger drag and keeps its view inside a mapX by
 * mapY area centred on the origin.
 */
using UnityEngine;

public class MinimapCameraMove : MonoBehaviour {

	public float speed = 0.7f;

	float minX,maxX,minY,maxY;


	public int mapX = 100, mapY = 100;

	// Use this for initialization
	void Start () {
		float cameraOrthHeight = GetComponent<Camera>().orthographicSize;
		float cameraOrthWidth =  GetComponent<Camera>().orthographicSize * GetComponent<Camera>().aspect;

		// Bounds are the half map size minus the half view size. Example: a map 100 wide,
		// orthographic size 10 and aspect 1.5 give a half-width of 15, so x stays between -35 and
		// 35.
		minX = (cameraOrthWidth - (mapX / 2));
		maxX = (mapX / 2 - cameraOrthWidth);
		minY = (cameraOrthHeight - (mapY / 2));
		maxY = (mapY / 2 - cameraOrthHeight);
	}
	
	// Update is called once per frame
	void Update() {


		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
			// Moves opposite to the finger so the map appears to follow it.
			transform.Translate(-touchDeltaPosition.x * speed, -touchDeltaPosition.y * speed, 0);
		}
	}

	/// <summary>
	/// Clamping runs after Update, so this frame's drag is already applied.
	/// </summary>
	void LateUpdate() {
		
	
		Vector3 clampCurrentPos = transform.position;
		clampCurrentPos.x = Mathf.Clamp(clampCurrentPos.x, minX, maxX);
		clampCurrentPos.y = Mathf.Clamp(clampCurrentPos.y, minY, maxY);
		
	
		transform.position = clampCurrentPos;
	}
}
