/*
 * Moves the player body by device tilt and adds travelled distance to the shared data that
 * HighScore reads. Update adds how far child 1 moved since the last frame. FixedUpdate adds tilt
 * force per axis, zeroed while Health blocks input, then caps each axis at maxSpeed.
 */
using UnityEngine;

public class MobileControl : MonoBehaviour {

    public Vector3 lastPosition;
    public Rigidbody2D rb2d;
    public float acc = 10;
    public float maxSpeed = 50;

    // Use this for initialization
    void Start()
    {
        rb2d = transform.GetChild(1).GetComponent<Rigidbody2D>();
        lastPosition = transform.GetChild(1).position;
    }

    void Update()
    {
        // Divided by 60, so 120 units travelled adds 2 to distance.
        GameControl.inst.data.distance += Vector3.Distance(transform.GetChild(1).position, lastPosition)/60;
        lastPosition = transform.GetChild(1).position;
    }
    void FixedUpdate()
    {

        float xMobile = Input.acceleration.x;
        float yMobile = Input.acceleration.y;



        if (GetComponent<Health>().blockedInput)
        {
            xMobile = 0;
            yMobile = 0;

        }

        // Example with maxSpeed 50: tilt 0.5 at velocity 60 gives 30, still below, so force is
        // added and the clamp below caps the speed. A tilt against the motion gives a negative
        // product and always applies.
        if(xMobile * rb2d.velocity.x < maxSpeed)
        {
            rb2d.AddForce(Vector2.right * xMobile * acc);
        }

        if(Mathf.Abs(rb2d.velocity.x) > maxSpeed)
        {
            rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
        }

        if(yMobile * rb2d.velocity.y < maxSpeed)
        {
            rb2d.AddForce(Vector2.up * yMobile * acc);
        }

        if(Mathf.Abs(rb2d.velocity.y) > maxSpeed)
        {
            rb2d.velocity = new Vector2(rb2d.velocity.x, Mathf.Sign(rb2d.velocity.y) * maxSpeed);
        }


    }
}
