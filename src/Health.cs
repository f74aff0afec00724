/*
 * Tracks the player's hp for a level. Start resets the shared PlayerData and the health bar.
 * Update keeps the bar in sync, sets game over, and swaps body sprites to cracked versions as hp
 * crosses 80, 60, 40 and 20 percent, spawning blood at intervals. Body parts forward their
 * collisions to OnCollisionEnterChild, which subtracts damage scaled by impact speed, angle and
 * part weight. It also heals on Healing objects and briefly blocks input with an error screen on
 * System objects. Other scripts reach it through the static player field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class Health : MonoBehaviour {

    public Slider healthBarSlider;
    /// <summary>
    /// While true, MobileControl and ObjectMovement zero the tilt input and no blood is spawned;
    /// BlackScreen keeps it set for half a second.
    /// </summary>
    public bool blockedInput;
    public bool hitCheck;

    public Rigidbody2D movingPlayer;
    public int velocityCap;

    public float deathTime = 2;
	
    public GameObject[] blood;
    
    public float damagescale;
    
    /// <summary>
    /// Assigned in Start; Collision forwards hits through it and ObjectMovement reads blockedInput
    /// from it.
    /// </summary>
    public static Health player;
    
    private float angleOfCollsion;

    //Crack Booleans to changes sprites.
    private bool update1;
    private bool update2;
    private bool update3;
    private bool update4;

    /// <summary>
    /// True while a bloodSpawn coroutine runs, so Update starts at most one at a time.
    /// </summary>
    private bool spawnCheck;

    private Canvas screenError;

    
    void Start () {

        player = this;
        // Overrides any inspector value: impacts at a relative speed of 60 or below deal no
        // damage.
        velocityCap = 60;

        // Each level starts a new run, as GameControl.Init does.
        GameControl.inst.data = new PlayerData();
        // PlayerData's default time differs from origTime, so the countdown is started from
        // origTime here.
        GameControl.inst.data.time = GameControl.inst.data.origTime;
        Time.timeScale = 1;

        healthBarSlider.maxValue = GameControl.inst.data.origHP;
        healthBarSlider.value = GameControl.inst.data.origHP;
        
        // Child 1 is the body whose velocity feeds CollisionAngle and where blood spawns.
        movingPlayer = transform.GetChild(1).GetComponent<Rigidbody2D>();
        hitCheck = false;
        screenError = GameObject.Find("ScreenError").GetComponent<Canvas>();
        screenError.enabled = false;
       

        spawnCheck = false;

        update1 = true;
        update2 = true;
        update3 = true;
        update4 = true;
    }

    void Update () {

        StillAlive();

        // Branches run from most to least damaged, so only the most severe matching stage applies;
        // e.g. with origHP 10000 and hp 3500, the 40% branch runs. Each stage's flag makes its
        // sprite swap happen once.
        if(GameControl.inst.data.hp <= 0.2 * GameControl.inst.data.origHP)
        {
            if(update4)
            {
                // Gives the first 14 children the heavier crash sprites, loaded by each child's
                // name, plus the nested child under child 1.
                for(int i = 0; i < 14; i++)
                {
                    transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Captain/Crash2/" + transform.GetChild(i).name);
                }
                transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().sprite =  Resources.Load<Sprite>("Sprites/Captain/Crash2/" + transform.GetChild(1).GetChild(1).name);
                update4 = false;
            }
            if(!spawnCheck)
                StartCoroutine(bloodSpawn(0, 3));
        }
        else if(GameControl.inst.data.hp <= 0.4 * GameControl.inst.data.origHP)
        {
            if(update3)
            {
                // Swaps 7 random picks among the first 14 children; a pick can repeat, so fewer
                // than 7 may change.
                for (int i = 0; i < 7; i++)
                {
                    int randomChildNumber = Random.Range(0, 14);
                    transform.GetChild(randomChildNumber).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Captain/Crash2/" + transform.GetChild(randomChildNumber).name);
                }
                update3 = false;
            }
            if(!spawnCheck)
                StartCoroutine(bloodSpawn(1, 3));
        }

        else if(GameControl.inst.data.hp <= 0.6 * GameControl.inst.data.origHP)
        {
            if (update2)
            {
                for (int i = 0; i < 14; i++)
                {
                    transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Captain/Crash1/" + transform.GetChild(i).name);
                }

                transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Captain/Crash1/" + transform.GetChild(1).GetChild(1).name);
                update2 = false;
            }
            if (!spawnCheck)
                StartCoroutine(bloodSpawn(2, 3));
        }
        else if(GameControl.inst.data.hp <= 0.8 * GameControl.inst.data.origHP)
        {
            if (update1)
            {
                for (int i = 0; i < 7; i++)
                {
                    int randomChildNumber = Random.Range(0, 14);
                    transform.GetChild(randomChildNumber).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Captain/Crash1/" + transform.GetChild(randomChildNumber).name);
                }
                update1 = false;
            }
            if (!spawnCheck)
                StartCoroutine(bloodSpawn(2, 5));
        }
    }

    /// <summary>
    /// Waits a random whole number of seconds, then drops one random blood prefab at child 1's
    /// position. The int overload of Random.Range excludes the upper bound, so (2, 5) waits 2, 3 or
    /// 4 seconds.
    /// </summary>
    IEnumerator bloodSpawn(int lowerLimit, int spawnTimeUpperLimit){

        spawnCheck = true;



        if (!blockedInput)
        {
            Debug.Log(new Vector2(transform.position.x,transform.position.y));
            yield return new WaitForSeconds(Random.Range(lowerLimit, spawnTimeUpperLimit));

            Instantiate(blood[Random.Range(0, blood.Length)], new Vector2(transform.GetChild(1).position.x, transform.GetChild(1).position.y), Quaternion.identity);
        }
        // Cleared even when input was blocked, so Update starts another attempt on a later frame.
        spawnCheck = false;

    }

    void StillAlive()
    {
        // Once game over is set, the bar stops updating and the game-over screen is requested
        // every frame.
        if(GameControl.inst.data.gameOver)
        {
            GameOverScreen.inst.showGameOver();
            return;
        }

        healthBarSlider.value = GameControl.inst.data.hp;
 
        if (GameControl.inst.data.hp <= 0)
        {
            GameControl.inst.data.gameOver = true;
        }


    }

	float CollisionAngle(Collision2D collision)
	{
		// Dot product of the reversed contact normal with the movement direction: 1 for a head-on
		// hit, 0 for a glancing one.
		float angle = Vector3.Dot(collision.contacts[0].normal * -1, this.movingPlayer.velocity.normalized);
		// Example: head-on gives |1 − 0.25| = 0.75, glancing gives 0.25, and a dot of exactly 0.25
		// gives zero damage.
		return Mathf.Abs(angle - 0.25f);
	}

	public void OnCollisionEnterChild (Collision child, Collision2D collision)
	{
        // Reset on each hit so it reports only whether this collision did damage.
        hitCheck = false;

        Objects colObj = collision.gameObject.GetComponent<Objects>();
        if (colObj == null) { return; }
		float angleFactor = CollisionAngle(collision) * child.weight;
		if (colObj.objectType == Objects.ObjectTypes.Solid)
		{
			if (collision.relativeVelocity.magnitude > velocityCap)
			{
				if (collision.relativeVelocity.magnitude > velocityCap)
				{
                    // Example: speed 100, damagescale 0.001 and angleFactor 0.75 give 100^1.6 ≈
                    // 1585, so 50 × 1585 × 0.001 × 0.75 ≈ 59 hp. Breakable and Bendable use 25 and
                    // 30 in place of 50.
                    GameControl.inst.data.hp -= (int)(50 * Mathf.Pow(collision.relativeVelocity.magnitude, 1.6f) * damagescale * angleFactor);
                    hitCheck = true;
				}
			}
		} 
		else if (colObj.objectType == Objects.ObjectTypes.Breakable)
		{
			if (collision.relativeVelocity.magnitude > velocityCap)
			{

                GameControl.inst.data.hp -= (int)(25 * Mathf.Pow(collision.relativeVelocity.magnitude, 1.6f) * damagescale * angleFactor);
                hitCheck = true;
			}
		} 
		else if (colObj.objectType == Objects.ObjectTypes.Bendable)
		{
			if (collision.relativeVelocity.magnitude > velocityCap)
			{

                GameControl.inst.data.hp -= (int)(30 * Mathf.Pow(collision.relativeVelocity.magnitude, 1.6f) * damagescale * angleFactor);
                hitCheck = true;
			}
		}

		else if (colObj.objectType == Objects.ObjectTypes.Healing)
		{
            // Adds a flat 20 with no cap at origHP.
            if (GameControl.inst.data.hp > 0)
            {
                GameControl.inst.data.hp += 20;
            }
		}

        else if (colObj.objectType == Objects.ObjectTypes.System)
        {
            if (collision.relativeVelocity.magnitude > velocityCap)
            {
                screenError.enabled = true;
                blockedInput = true;
                StartCoroutine(BlackScreen());
            }

        }
	}

    /// <summary>
    /// Takes 5 seconds off the countdown, then after half a second of scaled time restores input
    /// and hides the error canvas.
    /// </summary>
    IEnumerator BlackScreen()
    {

        GameControl.inst.data.time -= 5;

        yield return new WaitForSeconds(0.5f);
        blockedInput = false;

        screenError.enabled = false;


    }
    
}
