/*
 * Gives a movable object hit points scaled by its Objects type and wears them down by the relative
 * speed of each collision. Below half health, Bendable objects swap to a bent sprite and play a
 * crack sound. Once health falls below 1, the crash clip plays at the object's position and the
 * object is destroyed.
 */
using UnityEngine;

public class ObjectHealth : MonoBehaviour {

    public UnityEngine.Object shattered;
    public AudioSource[] sounds;
    public AudioSource crackSound;
    public AudioSource crashSound;

    private int objHealth = 1000;        //Full HP Value
    private int origObjHealth = 1000;    //Full HP Value copy
    public bool blockedInput;

	// Use this for initialization
	void Start () {
        // Expects at least three AudioSources on the object: index 1 is the crack sound and index
        // 2 the crash sound.
        sounds = GetComponents<AudioSource>();
        Objects selfType = GetComponent<Objects>();
        crackSound = sounds[1];
        crashSound = sounds[2];


        // Starting health: Solid 2000, Breakable 1000, Bendable 5000; the other types keep 1000.
        if(selfType.objectType == Objects.ObjectTypes.Solid)
        {
            objHealth *= 2;
        }
        else if (selfType.objectType == Objects.ObjectTypes.Breakable)
        {
            objHealth *= 1;
        }

        if (selfType.objectType == Objects.ObjectTypes.Bendable) {

            objHealth *= 5;
        }
        // Kept so ObjInteraction can compare against half of the starting value.
        origObjHealth = objHealth;
	}

    void ObjInteraction()                                               //This script is running codes associated with when an the hp of object is getting low
    {
        Objects selfType = GetComponent<Objects>();
        
        if (selfType.objectType == Objects.ObjectTypes.Bendable)
        {
            if (objHealth < (origObjHealth / 2))
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Bend/" + name);
                // Stops the crack sound from restarting on every hit while it plays; the sprite is
                // still reloaded each time.
                if (crackSound.isPlaying ) { return; }
                crackSound.Play();
            }

        }
    }

	void OnCollisionEnter2D(Collision2D collision) {
        // Damage is the truncated relative speed, e.g. 12.8 costs 12.
        objHealth -= (int)(collision.relativeVelocity.magnitude);
        ObjInteraction();
        if (objHealth < 1)
        {
            AudioSource.PlayClipAtPoint(crashSound.clip, transform.position);   // the object's own source goes with it
            Destroy(gameObject);

        }
	}
}
