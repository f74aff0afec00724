/*
 * Exercises the game's world components by building small scenes, stepping frames and asserting
 * the state they leave behind. Each test either opens a named scene with Host.Open or starts empty
 * with Host.Fresh, then adds components and sets inputs. Time moves only through Engine.Frame and
 * Host.Frames, so every expected number depends on how many frames run and on the deltas passed.
 * Collisions and triggers are delivered by SendMessage with values built by Host.Hit and
 * Host.Find, not by physics contacts.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void MovableObjectsFollowTiltUnlessTheCaptainIsBlocked()
    {
        Host.Open("level_1");
        Objects crate = Host.Make<Objects>();
        crate.objectType = Objects.ObjectTypes.Breakable;
        Rigidbody2D body = crate.gameObject.AddComponent<Rigidbody2D>();
        AudioSource sound = crate.gameObject.AddComponent<AudioSource>();
        ObjectMovement movement = crate.gameObject.AddComponent<ObjectMovement>();
        (movement.acc, movement.maxSpeed) = (10, 2);
        Input.acceleration = new Vector3(1, 0, 0);
        // While the captain's input is blocked, the crate must neither move nor play its sound,
        // even with tilt applied.
        Health.player.blockedInput = true;
        Host.Frames(5);
        Assert.Equal((0f, false), (body.velocity.x, sound.isPlaying));

        Health.player.blockedInput = false;
        Host.Frames(100);
        Assert.InRange(body.velocity.x, 1.5f, 2);
        // Drag depends on the object type (Breakable 2, Bendable 5, Healing 1) and is expected to
        // follow a type change within one frame.
        Assert.Equal(2, body.drag);
        Assert.True(sound.isPlaying);
        crate.objectType = Objects.ObjectTypes.Bendable;
        Engine.Frame();
        Assert.Equal(5, body.drag);
        crate.objectType = Objects.ObjectTypes.Healing;
        Engine.Frame();
        Assert.Equal(1, body.drag);
    }

    [Fact]
    public void ObjectsBendAndBreakUnderCollisions()
    {
        Host.Fresh();
        Objects pipe = Host.Make<Objects>("Pipe");
        pipe.objectType = Objects.ObjectTypes.Bendable;
        SpriteRenderer look = Scenes.Part<SpriteRenderer>("Look", pipe.transform);
        AudioSource[] sounds = { pipe.gameObject.AddComponent<AudioSource>(), pipe.gameObject.AddComponent<AudioSource>(), pipe.gameObject.AddComponent<AudioSource>() };
        sounds[2].clip = new AudioClip();
        pipe.gameObject.AddComponent<ObjectHealth>();
        Objects rock = Host.Make<Objects>("Rock");
        for (int i = 0; i < 3; i++) rock.gameObject.AddComponent<AudioSource>();
        rock.gameObject.AddComponent<ObjectHealth>();
        Engine.Frame();

        // Hit strengths add up: 2500 leaves the pipe unbent, one more bends it, and 2499 more
        // (5000 in all) destroys it.
        pipe.gameObject.SendMessage("OnCollisionEnter2D", Host.Hit(null, 2500, Vector2.up));
        Assert.Null(look.sprite);
        pipe.gameObject.SendMessage("OnCollisionEnter2D", Host.Hit(null, 1, Vector2.up));
        // Bending is expected to load a sprite named after the object ("Pipe") and to play the
        // second audio source but not the third.
        Assert.Equal(("Sprites/Bend/Pipe", true, false), (look.sprite.name, sounds[1].isPlaying, sounds[2].isPlaying));
        pipe.gameObject.SendMessage("OnCollisionEnter2D", Host.Hit(null, 2499, Vector2.up));
        // The rock survives 1999 but breaks at 2000 in total, so its limit is lower than the
        // pipe's.
        rock.gameObject.SendMessage("OnCollisionEnter2D", Host.Hit(null, 1999, Vector2.up));
        Engine.Frame();
        // Unity's overloaded == reports a destroyed object as null, which is how removal is
        // checked here.
        Assert.True(pipe == null);
        // The crash clip must outlive the pipe, so it is looked up on Unity's "One shot audio"
        // object rather than on the pipe.
        AudioSource crash = GameObject.Find("One shot audio").GetComponent<AudioSource>();
        Assert.Equal((sounds[2].clip, true), (crash.clip, crash.isPlaying));
        Assert.False(rock == null);
        rock.gameObject.SendMessage("OnCollisionEnter2D", Host.Hit(null, 1, Vector2.up));
        Engine.Frame();
        Assert.True(rock == null);
    }

    [Fact]
    public void AirStreamsPushTheCaptain()
    {
        Host.Open("level_1");
        AirStream stream = Host.Make<AirStream>();
        (stream.xInput, stream.yInput) = (3, 4);
        stream.gameObject.SendMessage("OnTriggerStay2D", Host.Find<Collider2D>("Captain"));
        // One trigger-stay call should set the captain's velocity to (3, 4) scaled by the frame
        // time.
        Assert.Equal(new Vector2(3, 4) * Time.deltaTime, Host.Find<MobileControl>("Captain").rb2d.velocity);
    }

    [Fact]
    public void DoorsOpenForThePlayerOnly()
    {
        Host.Fresh();
        Animator animator = Host.Make<Animator>("Door");
        animator.gameObject.AddComponent<Doors>();
        Collider2D player = Host.Make<Collider2D>("Player"), rock = Host.Make<Collider2D>("Rock");
        player.gameObject.tag = "Player";
        animator.gameObject.SendMessage("OnTriggerEnter2D", rock);
        Assert.False(animator.GetBool("Open"));
        animator.gameObject.SendMessage("OnTriggerEnter2D", player);
        // A non-player leaving the trigger must not close a door the player opened.
        animator.gameObject.SendMessage("OnTriggerExit2D", rock);
        Assert.True(animator.GetBool("Open"));
        animator.gameObject.SendMessage("OnTriggerExit2D", player);
        Assert.False(animator.GetBool("Open"));
    }

    [Fact]
    public void ASwipePushesOnce()
    {
        Host.Fresh();
        Rigidbody2D body = Host.Make<Rigidbody2D>();
        body.gameObject.AddComponent<TouchControl>();
        Host.Touch(TouchPhase.Began, 100, 100);
        Engine.Frame();
        Host.Touch(TouchPhase.Ended, 150, 120);
        Host.Frames(3);
        // The swipe spans (150 − 100, 120 − 100) = (50, 20); scaled by 200 and 0.02 that gives a
        // velocity of (200, 80), and the extra frames check it is applied only once.
        Assert.Equal(new Vector2(50, 20) * 200 * 0.02f, body.velocity);
    }

    [Fact]
    public void TheMenuBackgroundFollowsTilt()
    {
        Host.Open("Menu");
        MenuControl background = Host.Find<MenuControl>("Background");
        Input.acceleration = new Vector3(0.3f, 0.6f, 0);
        Host.Frames(10);
        Assert.True(background.rb2d.velocity.x > 0 && background.rb2d.velocity.y > background.rb2d.velocity.x);
        Vector3 turn = background.mainCamera.transform.eulerAngles;
        // Tilt (0.3, 0.6) is expected to turn the menu camera to 2 degrees about x and −1 about y.
        Assert.Equal(2, turn.x, 3);
        Assert.Equal(-1, turn.y, 3);
    }

    [Fact]
    public void TheCameraFollowsItsTargetAndShakesOnCollisions()
    {
        Host.Fresh();
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(10, 0, 0);
        Camera follower = Host.Make<Camera>("Follower");
        follower.transform.position = new Vector3(0, 0, -10);
        follower.gameObject.AddComponent<CameraTarget>().target = target;
        Engine.Frame();
        target.position = new Vector3(20, 0, 0);
        Engine.Frame(0.1f);
        // After a 0.1-second frame the camera reaches x = 3 instead of jumping to the target at
        // 20, so following is gradual while z stays at −10.
        Assert.Equal(new Vector3(3, 0, -10).ToString(), follower.transform.position.ToString());

        Camera shaken = Host.Make<Camera>("Shaken");
        CameraShake shake = Host.Make<CameraShake>("Body");
        shake.mainCamera = shaken;
        Engine.Frame();
        shake.gameObject.SendMessage("OnCollisionEnter2D", Host.Hit(null, 100, Vector2.up));
        float x = 0, moved = 0;
        for (int i = 0; i < 14; i++)
        {
            Engine.Frame();
            // Each shake step may move the camera at most 0.25 units in x, and the shake must
            // stop: after 24 frames its position no longer changes.
            Assert.InRange(shaken.transform.position.x - x, -0.25f, 0.25f);
            moved += Mathf.Abs(shaken.transform.position.x - x);
            x = shaken.transform.position.x;
        }
        Assert.True(moved > 0);
        Host.Frames(5);
        x = shaken.transform.position.x;
        Host.Frames(5);
        Assert.Equal(x, shaken.transform.position.x);
    }

    [Fact]
    public void TheMinimapZoomsWithAPinchAndMovesInsideTheMap()
    {
        Host.Fresh();
        Camera zoom = Host.Make<Camera>("Minimap");
        zoom.gameObject.AddComponent<MinimapCamera>();
        (zoom.orthographic, zoom.orthographicSize) = (true, 10);
        Input.touches = new[] { new Touch { position = new Vector2(0, 0) }, new Touch { position = new Vector2(100, 0), deltaPosition = new Vector2(20, 0) } };
        Engine.Frame();
        // The second finger moved 20 pixels, so the spread grew from 80 to 100 pixels and the size
        // is expected to drop from 10 to 6.
        Assert.Equal(6, zoom.orthographicSize, 3);
        zoom.orthographicSize = 1;
        Engine.Frame();
        // The same pinch from size 1 must stop at a floor of 0.1.
        Assert.Equal(0.1f, zoom.orthographicSize);
        zoom.orthographic = false;
        Engine.Frame();
        Assert.Equal(56, zoom.fieldOfView, 3);
        Input.touches = new[] { new Touch { position = new Vector2(0, 0) }, new Touch { position = new Vector2(300, 0), deltaPosition = new Vector2(300, 0) } };
        Engine.Frame();
        // A 300-pixel spread would go far past the limit, so the field of view is expected to stop
        // at 30.
        Assert.Equal(30, zoom.fieldOfView);

        Camera map = Host.Make<Camera>("Map");
        map.orthographicSize = 10;
        map.gameObject.AddComponent<MinimapCameraMove>();
        Host.Touch(TouchPhase.Moved, 0, 0, 10, -20);
        Engine.Frame();
        // A drag of (10, −20) moves the map camera by (−7, 14), against the finger at 0.7 units
        // per pixel.
        Assert.Equal(new Vector3(-7, 14, 0).ToString(), map.transform.position.ToString());
        Host.Touch(TouchPhase.Moved, 0, 0, 100, 0);
        Engine.Frame();
        // A further 100-pixel drag would reach x = −77, but the position must stop at 10 · 16/9 −
        // 50 ≈ −32.2.
        Assert.Equal(10 * 16 / 9f - 50, map.transform.position.x, 3);
    }

    [Fact]
    public void AWallBetweenCameraAndTargetTurnsSeeThroughUntilThreeSecondsAfter()
    {
        Host.Fresh();
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(10, 0, 0);
        TransparentWalls walls = Host.Make<TransparentWalls>("Main Camera");
        walls.gameObject.AddComponent<Camera>();
        (walls.target, walls.transmat) = (target, new Material());
        MeshRenderer wall = Host.Make<MeshRenderer>("Wall");
        Material own = wall.material = new Material();
        // The wall's bounds center at x = 5 lies on the line from the camera to the target at x =
        // 10, so it counts as blocking.
        wall.bounds = new Bounds(new Vector3(5, 0, 0), new Vector3(2, 2, 2));
        wall.gameObject.AddComponent<TurnVisible>();
        Engine.Frame();
        Assert.Same(walls.transmat, wall.material);

        wall.bounds.center = new Vector3(5, 10, 0);
        // Once the wall is off the line, it keeps the see-through material for about three
        // seconds: still at 2.95 s, restored after 3.05 s.
        Engine.Frame(2.95f);
        Engine.Frame();
        Assert.Same(walls.transmat, wall.material);
        Engine.Frame(0.1f);
        Engine.Frame();
        Assert.Same(own, wall.material);
    }

    [Fact]
    public void TheLightBlinks()
    {
        Host.Fresh();
        Light light = Host.Make<Light>();
        light.gameObject.AddComponent<BlinkLight>();
        Engine.Frame(0.75f);
        // At 0.75 s the light is expected at intensity 8 and at 0 on the next frame.
        Assert.Equal(8, light.intensity, 3);
        Engine.Frame();
        Assert.Equal(0, light.intensity, 3);
    }

    [Fact]
    public void BloodDropsGoFiveToNineSecondsAfterTheyAppear()
    {
        Host.Fresh();
        Blood drop = Host.Make<Blood>();
        float gone = 0;
        // The 20-second cap stops the loop if the drop is never removed.
        while (drop != null && Time.time < 20)
        {
            Engine.Frame(0.5f);
            gone = Time.time;
        }
        // Time moves in 0.5-second steps, so a drop removed just after 9 s is recorded at 9.5,
        // which the upper bound allows.
        Assert.InRange(gone, 5, 9.5f);
    }
}
