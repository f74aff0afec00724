/*
 * Pushes a loose object with device tilt each physics step, in step with the player. Input is
 * zeroed while the player's Health blocks it. Drag is set by object type before force is applied,
 * and each axis is capped at maxSpeed. The movement sound starts whenever the body has any
 * velocity and the sound isn't already playing.
 */
using UnityEngine;


public class ObjectMovement : MonoBehaviour {

    public Rigidbody2D rb2d;

    public float maxSpeed;
    public float minSpeed;
    public int acc;

    public AudioSource objMoveSound;


	// Use this for initialization
	void Start () {
        rb2d = GetComponent<Rigidbody2D>();
        objMoveSound = GetComponent<AudioSource>();

	}
	
	void FixedUpdate () {
        float xMobile = Input.acceleration.x;
        float yMobile = Input.acceleration.y;

        // Relies on Health.player, which is assigned in Health.Start.
        if(Health.player.blockedInput)
        {
            xMobile = 0;
            yMobile = 0;

        }

        //bendable objects should move slower and thus take longer to move.
        Objects selfType = GetComponent<Objects>();

        // Higher drag slows an object faster once tilt stops: Bendable 5, Breakable 2, Healing 1.
        // Solid and System keep the body's existing drag.
        if (selfType.objectType == Objects.ObjectTypes.Breakable)
        {
            rb2d.drag = 2;
           
        }

        if (selfType.objectType == Objects.ObjectTypes.Bendable)
        {
            rb2d.drag = 5;
        }

        if (selfType.objectType == Objects.ObjectTypes.Healing)
        {
            rb2d.drag = 1;
        }
        
        
        
        // Same per-axis rule as MobileControl: force unless tilt times velocity reaches maxSpeed,
        // then a hard clamp.
        if (xMobile * rb2d.velocity.x < maxSpeed)
        {
            rb2d.AddForce(Vector2.right * xMobile * acc);
        }

        if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)
        {
            rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
        }

        if (yMobile * rb2d.velocity.y < maxSpeed)
        {
            rb2d.AddForce(Vector2.up * yMobile * acc);
        }

        if (Mathf.Abs(rb2d.velocity.y) > maxSpeed)
        {
            rb2d.velocity = new Vector2(rb2d.velocity.x, Mathf.Sign(rb2d.velocity.y) * maxSpeed);
        }

        if (rb2d.velocity.magnitude > 0)
        {
            // This return only skips Play, since nothing follows it.
            if(objMoveSound.isPlaying) { return;}
            objMoveSound.Play();
            
        }
        
        
    }
}
