/*
 * On each 2D collision, jitters the assigned camera sideways for 0.3 seconds with a random offset
 * scaled by impact speed, then puts it back at the position last recorded in Update.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    
    Vector3 originalPos;
    float shakeAmp;
    public Camera mainCamera;

   

    void Update()
    {
        originalPos = mainCamera.transform.position;
    }

   

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Example: a relative speed of 20 gives an amplitude of 0.05, so each step moves x by a
        // value in [-0.05, 0.05).
        shakeAmp = coll.relativeVelocity.magnitude * 0.0025f;
        InvokeRepeating("CameraShaking", 0f, 0.01f);
        Invoke("StopShaking", 0.3f);
    }

    void CameraShaking()
    {
        if(shakeAmp > 0)
        {
            float quakeAmt = Random.value * shakeAmp * 2 - shakeAmp;
            Vector3 pp = mainCamera.transform.position;
            pp.x += quakeAmt; // can also add to y and/or z
            mainCamera.transform.position = pp;
        }
    }

    void StopShaking()
    {
        CancelInvoke("CameraShaking");
        mainCamera.transform.position = originalPos;
    }

}
