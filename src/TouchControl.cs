/*
 * Flicks the body with a force proportional to a swipe: a touch start records its position, and
 * the touch end applies the start-to-end vector times boost.
 */
using UnityEngine;


public class TouchControl : MonoBehaviour {

    public Rigidbody2D rb2d;
    /// <summary>
    /// A negative x marks that no swipe is in progress, so an end without a recorded start is
    /// ignored.
    /// </summary>
    private Vector2 touchOrigin = -Vector2.one;    //Touch position

    public float boost = 200;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    void Update()
    {

        int horizontal = 0;
        int vertical = 0;

        horizontal = (int)(Input.GetAxisRaw("Horizontal"));
        vertical = (int)(Input.GetAxisRaw("Vertical"));
        
        if (Input.touchCount > 0)
        {

            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                touchOrigin = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended && touchOrigin.x >= 0)
            {
                Vector2 touchEnd = touch.position;
                float x = touchEnd.x - touchOrigin.x;
                float y = touchEnd.y - touchOrigin.y;
                touchOrigin.x = -1;

                Vector2 movement = new Vector2(x, y);
                // Example: a swipe of (100, -50) pixels with boost 200 adds a force of (20000,
                // -10000).
                rb2d.AddForce(movement * boost);

            }
        }
    }
}
