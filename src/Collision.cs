/*
 * Turns trap contacts on a body part into damage on the shared player data, and forwards other
 * collisions to the player's Health. Entering a Hole trap with the part named "body" sets hp to
 * zero. Staying in Metal costs damageoT each physics step. Staying in Flames costs damage that
 * falls off with distance from the flame's centre.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Collision : MonoBehaviour
{

    public AudioSource[] crashSounds;   //0: normal, 1: towards harder inpacts(normal is above on these 3 numbers
    private int soundCount;

    /// <summary>
    /// Multiplies the angle factor in Health.OnCollisionEnterChild, so heavier parts take more
    /// damage from the same impact.
    /// </summary>
    public float weight = 1;
    public int damageoT = 10;

    

    // Use this for initialization
    void Start()
    {
        soundCount = 0;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Traps>() == null) { return; }   // a door or air stream zone, not a trap

        if(transform.name == "body" && other.GetComponent<Traps>().trapType == Traps.TrapTypes.Hole)
        {
            GameControl.inst.data.hp = 0;
        }
    }
    
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.GetComponent<Traps>() == null) { return; }

        if(other.GetComponent<Traps>().trapType == Traps.TrapTypes.Metal)
        {
            // OnTriggerStay2D runs every physics step while the colliders overlap, so this drains
            // hp continuously, e.g. 10 per step at the default.
            GameControl.inst.data.hp -= damageoT;   
            
        }

        if(other.GetComponent<Traps>().trapType == Traps.TrapTypes.Flames)
        {
            Renderer colRenderer = other.GetComponent<Renderer>();
            Vector2 centerPosition = colRenderer.bounds.center;
            Vector2 extents = colRenderer.bounds.extents;
            float flameReach;

            flameReach = extents.magnitude;

            // Damage scales from the full damageoT at the centre toward zero at the reach.
            // Example: reach 2 and distance 0.5 give (1 − 0.25) × 10 = 7.5, truncated to 7.
            GameControl.inst.data.hp -= (int)((1 - Vector2.Distance(centerPosition, transform.position) / flameReach) * damageoT);
            Debug.Log(flameReach);
            Debug.Log(flameReach - Vector2.Distance(centerPosition, other.transform.InverseTransformPoint(transform.position)));

        }
    }

	void OnCollisionEnter2D (Collision2D collision)
	{
        // Health.player is assigned in Health.Start, so this needs a Health component that has
        // started.
        Health.player.OnCollisionEnterChild(this, collision);
	}
}
