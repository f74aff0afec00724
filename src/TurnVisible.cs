/*
 * Three seconds after the main camera's TransparentWalls hit stops landing on this object, puts
 * back the material the object started with.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TurnVisible : MonoBehaviour
{
    public Material origMat;
    public Camera cam;

    void Start()
    {
        // The material is cached before any swap, so there is something to restore.
        origMat = GetComponent<Renderer>().material;
        cam = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    void Update()
    {
        if (cam.GetComponent<TransparentWalls>().hit.transform == transform)
            return;
        // Runs on every frame without a hit, so each such frame starts its own delayed restore.
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
        GetComponent<MeshRenderer>().material = origMat;
    }
}
