/*
 * Opens the door animation while an object tagged Player is inside its trigger, and closes it when
 * that object leaves, through the Animator's Open flag.
 */
using UnityEngine;

public class Doors : MonoBehaviour {

    private Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "Player")
        {
            animator.SetBool("Open", true);
        }
    }
    void OnTriggerExit2D(Collider2D collider)
    {
        if(collider.tag == "Player")
        {
            animator.SetBool("Open", false);
        }
    }
}
