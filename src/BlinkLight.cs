using UnityEngine;

public class BlinkLight : MonoBehaviour {
	
	Light source;
	float duration = 1.5f;
	// Use this for initialization
	void Start () {
		source = GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () {
		float phi = Time.time / duration * 2 * Mathf.PI;
		// Intensity swings between 0 and 8, with one full cycle every 1.5 seconds.
		float amplitude = Mathf.Cos(phi) * 4 + 4;
		source.intensity = amplitude;
	}
}
