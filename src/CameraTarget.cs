/*
 * Makes this object trail a target at the offset it had at start, easing part of the remaining gap
 * each frame.
 */
using UnityEngine;


public class CameraTarget : MonoBehaviour {

    public Transform target;
    public Vector3 offset;



    private Vector3 targetPos;
    private float shakeAmp;
   

    private float distancetoTarget = 250;
    private float smoothing = 3;

    private Rigidbody rb;

    public static CameraTarget inst;

   

    // Use this for initialization
    void Start () {

        offset = transform.position - target.position;
        rb = GetComponent<Rigidbody>();
	    
    }

    void Update()
    {

        targetPos = target.position + offset;

        // Lerp by smoothing times deltaTime moves about 5% of the gap per frame at 60 fps (3 ×
        // 1/60), so the follow lags and then settles.
        transform.position = Vector3.Lerp(transform.position, targetPos, smoothing * Time.deltaTime);
	}

    

   
}
