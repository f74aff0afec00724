/*
 * Each physics step, pushes the MobileControl body of every collider staying inside this trigger
 * with a constant force.
 */
using UnityEngine;
using UnityEngine.UI;

public class AirStream : MonoBehaviour
{
    public int xInput;
    public int yInput;

    void OnTriggerStay2D(Collider2D coll)
    {
        coll.GetComponent<MobileControl>().rb2d.AddForce(new Vector2(xInput, yInput));
    }
}
