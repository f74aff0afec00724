/*
 * Tests of the captain in level_1: tilt movement, collision damage by object type, the blackout
 * after a System hit, crack sprites and blood drops, and traps. Each test opens the level fresh
 * through Host.Open, then runs frames or sends collision and trigger messages straight to the
 * "body" or "head" objects. Results are read from GameControl.inst.data. The helpers Thing and Hit
 * build a typed object and a Collision2D moving along x at a given speed, with contact normal (-1,
 * 0).
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Type = Objects.ObjectTypes;

public class CaptainTests
{
    /// <summary>
    /// A new object named "Thing" holding an Objects component of the given type, used as the other
    /// side of a collision.
    /// </summary>
    static Objects Thing(Type type)
    {
        Objects thing = Host.Make<Objects>();
        thing.objectType = type;
        return thing;
    }

    /// <summary>
    /// Needs an open level, since it looks up "body" by name; the collision moves at the given
    /// speed along x with normal (-1, 0).
    /// </summary>
    static void Hit(GameObject other, float speed) { GameObject.Find("body").SendMessage("OnCollisionEnter2D", Host.Hit(other, speed, new Vector2(-1, 0))); }

    [Fact]
    public void TiltPushesTheCaptainUpToMaxSpeedAndCountsTheDistance()
    {
        Host.Open("level_1");
        MobileControl control = Host.Find<MobileControl>("Captain");
        control.maxSpeed = 5;
        Vector3 start = control.rb2d.transform.position;
        // Tilting on both axes; 100 frames of 0.02 s is two seconds of push.
        Input.acceleration = new Vector3(1, 1, 0);
        Host.Frames(100);
        // The expected velocity is (5, 5), whose magnitude is about 7.07, so the limit the test
        // expects applies to each axis rather than to overall speed.
        Assert.Equal(new Vector2(5, 5), control.rb2d.velocity);
        // The recorded distance is expected to be the distance travelled divided by 60, to three
        // decimal places.
        Assert.Equal(Vector3.Distance(start, control.rb2d.transform.position) / 60, GameControl.inst.data.distance, 3);

        // With input blocked, the tilt still set above must leave a zeroed velocity at zero.
        Health.player.blockedInput = true;
        control.rb2d.velocity = new Vector2(0, 0);
        Host.Frames(5);
        Assert.Equal(new Vector2(0, 0), control.rb2d.velocity);
    }

    [Fact]
    public void CollisionsCostHealthByObjectTypeAboveTheCap()
    {
        Host.Open("level_1");
        PlayerData data = GameControl.inst.data;
        // The captain stands still, so the angle factor is |0 - 0.25| with weight 1; damagescale is 0.05.
        foreach ((Type type, int factor) in new[] { (Type.Solid, 50), (Type.Breakable, 25), (Type.Bendable, 30) })
        {
            // At speed 60 no health is lost; at 100, Solid costs (int)(50 × 100^1.6 × 0.05 × 0.25)
            // = (int)(50 × 1584.9 × 0.0125) ≈ 990, Breakable about 495 and Bendable about 594.
            int hp = data.hp;
            Hit(Thing(type).gameObject, 60);
            Assert.Equal(hp, data.hp);
            Hit(Thing(type).gameObject, 100);
            Assert.Equal(hp - (int)(factor * Mathf.Pow(100, 1.6f) * 0.05f * 0.25f), data.hp);
        }
        int before = data.hp;
        // An object without an Objects component changes nothing, so the net +20 comes from the
        // Healing hit alone, even at speed 10.
        Hit(new GameObject("Plain"), 100);
        Hit(Thing(Type.Healing).gameObject, 10);
        Assert.Equal(before + 20, data.hp);
        // One frame is expected to copy hp onto the HealthBar slider.
        Engine.Frame();
        Assert.Equal(data.hp, Host.Find<UnityEngine.UI.Slider>("HealthBar").value);
        // At zero health, healing is expected not to bring the captain back.
        data.hp = 0;
        Hit(Thing(Type.Healing).gameObject, 10);
        Assert.Equal(0, data.hp);
    }

    [Fact]
    public void ASystemHitBlacksTheScreenForHalfASecondAndCostsFiveSeconds()
    {
        Host.Open("level_1");
        GameControl.inst.data.hp = 2000;
        float time = GameControl.inst.data.time;
        // A System hit blocks input, shows the ScreenError canvas and takes 5 from the remaining
        // time at once.
        Hit(Thing(Type.System).gameObject, 100);
        Assert.True(Health.player.blockedInput && Host.Find<Canvas>("ScreenError").enabled);
        Assert.Equal(time - 5, GameControl.inst.data.time);
        // 20 frames of 0.02 s is 0.4 s, still blocked; 6 more make 0.52 s, past the half second.
        Host.Frames(20);
        Assert.True(Health.player.blockedInput);
        Host.Frames(6);
        Assert.False(Health.player.blockedInput || Host.Find<Canvas>("ScreenError").enabled);
        // Blood skipped while input was blocked drops again afterwards.
        Host.Frames(200);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
    }

    [Fact]
    public void CracksShowAtEachFifthOfHealthAndBloodDrops()
    {
        Host.Open("level_1");
        // A fixed seed makes the random choice of cracked parts repeatable.
        Random.InitState(3);
        Transform captain = GameObject.Find("Captain").transform;
        // Counts, among the captain's first 14 children, those whose sprite name is the folder
        // followed by the child's own name; inner reads the sprite of the second child's second
        // child.
        int Sprites(string folder) { return Enumerable.Range(0, 14).Count(i => captain.GetChild(i).GetComponent<SpriteRenderer>().sprite?.name == folder + captain.GetChild(i).name); }
        string inner() { return captain.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().sprite?.name; }

        // Cracks change at fifths of 10000: 8001 shows none, 8000 some Crash1 parts, 6000 all 14
        // plus the face, then the same with Crash2 at 4000 and 2000.
        GameControl.inst.data.hp = 8001;
        Engine.Frame();
        Assert.Equal(0, Sprites("Sprites/Captain/Crash1/"));
        GameControl.inst.data.hp = 8000;
        Engine.Frame();
        Assert.InRange(Sprites("Sprites/Captain/Crash1/"), 1, 7);
        Assert.Null(inner());
        GameControl.inst.data.hp = 6000;
        Engine.Frame();
        Assert.Equal((14, "Sprites/Captain/Crash1/face"), (Sprites("Sprites/Captain/Crash1/"), inner()));
        GameControl.inst.data.hp = 4000;
        Engine.Frame();
        Assert.InRange(Sprites("Sprites/Captain/Crash2/"), 1, 7);
        GameControl.inst.data.hp = 2000;
        Engine.Frame();
        Assert.Equal((14, "Sprites/Captain/Crash2/face"), (Sprites("Sprites/Captain/Crash2/"), inner()));

        // 200 frames is four seconds; a drop is expected at the x and y of child 1, and the casts
        // to Vector2 ignore z.
        Host.Frames(200);
        GameObject drop = GameObject.Find("Blood(Clone)");
        Assert.Equal((Vector2)captain.GetChild(1).position, (Vector2)drop.transform.position);
    }

    [Fact]
    public void TrapsHurtTheCaptain()
    {
        Host.Open("level_1");
        // The trigger message takes a collider, so the trap's new Collider2D is returned rather
        // than the Traps component.
        Collider2D Trap(Traps.TrapTypes type)
        {
            Traps trap = Host.Make<Traps>("Trap");
            trap.trapType = type;
            return trap.gameObject.AddComponent<Collider2D>();
        }
        GameObject body = GameObject.Find("body");
        PlayerData data = GameControl.inst.data;
        body.SendMessage("OnTriggerStay2D", Trap(Traps.TrapTypes.Metal));
        // Health starts at 10000; a Metal trap costs 10 per OnTriggerStay2D.
        Assert.Equal(10000 - 10, data.hp);

        Collider2D flames = Trap(Traps.TrapTypes.Flames);
        // Flames are given sprite bounds and a position, each centred at x 2.5; one stay then
        // costs 5.
        flames.gameObject.AddComponent<SpriteRenderer>().bounds = new Bounds { center = new Vector3(2.5f, 0, 0), extents = new Vector3(3, 4, 0) };
        flames.transform.position = new Vector3(2.5f, 0, 0);
        body.SendMessage("OnTriggerStay2D", flames);
        Assert.Equal(10000 - 10 - 5, data.hp);

        // A trigger that is no trap, such as a door, is no error.
        TextWriter console = System.Console.Error;
        StringWriter errors = new StringWriter();
        System.Console.SetError(errors);
        body.SendMessage("OnTriggerStay2D", Host.Make<Collider2D>("Door"));
        System.Console.SetError(console);
        Assert.Empty(errors.ToString());

        // A Hole reaching only the head costs nothing, while the same trap on the body drops
        // health to zero.
        GameObject.Find("head").SendMessage("OnTriggerEnter2D", Trap(Traps.TrapTypes.Hole));
        Assert.Equal(10000 - 15, data.hp);
        body.SendMessage("OnTriggerEnter2D", Trap(Traps.TrapTypes.Hole));
        Assert.Equal(0, data.hp);
    }
}
