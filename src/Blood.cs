using UnityEngine;

public class Blood : MonoBehaviour {

    private float rnd;
	// Use this for initialization
	void Start () {
        // The int overload excludes the upper bound, so the lifetime is 5 to 9 whole seconds.
        rnd = Random.Range(5, 10);
        
	}
	
	// Update is called once per frame
	void Update () {
        Destroy(gameObject, rnd);
	}
}
