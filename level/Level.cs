// The level program: builds one level from the game's classes and plays it from typed keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the built level's parts in static fields so Main, Status and the tests reach them; each
/// Build replaces every one of them, and Status needs Build to have run, as it reads them without
/// null checks.
/// </summary>
public static class Level
{
    public const string SceneName = "Cave";
    static readonly Dictionary<string, KeyCode> Keys = new()
    {
        ["Space"] = KeyCode.Space, ["Left"] = KeyCode.LeftArrow, ["Right"] = KeyCode.RightArrow
    };

    public static Player player;
    public static GroundEnemie enemy;
    public static Bat bat;
    public static Stalagtist stalactite;
    public static Frog frog;
    public static GameObject panel;
    public static FollowLerp camera;
    public static SimpleFollower follower;
    public static LvlManager manager;
    /// <summary>
    /// Frames played since the last Build; Play times the frog's hops from it, so it resets with
    /// each new scene.
    /// </summary>
    static int frames;

    public static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A line is key names followed by a frame count: "Right Space 10" holds both keys for
            // ten frames, and "5" plays five frames with none held.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Key names are checked before the count, so "Up x" reports only the unknown key.
            string unknown = words.SkipLast(1).FirstOrDefault(w => !Keys.ContainsKey(w));
            if (unknown != null)
            {
                Console.WriteLine($"unknown key '{unknown}'");
            }
            else if (!int.TryParse(words[^1], out int count) || count < 1)
            {
                Console.WriteLine($"bad frame count '{words[^1]}'");
            }
            else
            {
                Play(count, words.SkipLast(1).Select(w => Keys[w]).ToArray());
                Console.WriteLine(Status());
            }
        }
    }

    public static void Load()
    {
        // The callback runs on each SceneManager.LoadScene, after the scene list and pending
        // coroutines are emptied; tests replace it to catch the loaded name instead.
        SceneManager.build = name =>
        {
            Build();
            Console.WriteLine($"scene {name} loaded: the level is built anew");
        };
        GameManager.LoadScene(SceneName);
    }

    // Runs frames with these keys held; the frog's hop clip calls Move once a second.
    public static void Play(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            // Sampled before the frame so the win line prints once, on the frame the panel turns
            // active, and not on later frames.
            bool shown = panel.activeSelf;
            Engine.Frame(keys);
            // 50 frames at 0.02 s make one second; the counter spans Play calls, so after the test
            // set-up's single frame, Play(49) reaches frame 50 and the first hop, and the next
            // comes at frame 100.
            if (++frames % 50 == 0 && frog.isMoving)
            {
                frog.Move();
            }
            if (!shown && panel.activeSelf)
            {
                Console.WriteLine("win: the panel opens");
            }
        }
    }

    public static string Status() =>
        $"player {player.transform.position} v {player.GetComponent<Rigidbody2D>().velocity} {player.state} "
        + $"{player.GetComponent<Animator>().playing} facing {player.transform.localScale.x} | bat {bat.transform.position} "
        + $"| enemy {enemy.transform.position} speed {enemy.movSpeed} | stalactite {stalactite.transform.position} "
        + $"| frog {frog.transform.position} | camera {camera.transform.position}";

    static void Build()
    {
        // AddComponent sends Awake at once, so fields assigned below after AddComponent are seen
        // only from Start on, which runs in the next frame.
        frames = 0;
        // The bird rests on the ground: its 1-high box centred at 0.5 has its bottom at 0, which
        // is the ground's top (-0.5 + 1/2).
        GameObject bird = Thing(0, 0.5f, 1, 1, false, "Player");
        bird.AddComponent<Rigidbody2D>();
        bird.AddComponent<Animator>();
        bird.AddComponent<SpriteRenderer>();
        player = bird.AddComponent<Player>();
        player.flyImpulse = 5;
        player.flyImpulseDelay = 0.3f;
        player.moveSpeed = 5;

        Ground ground = Thing(50, -0.5f, 120, 1, false, "Ground").AddComponent<Ground>();
        GameObject walker = Thing(12, 0.5f, 1, 1, false);
        walker.AddComponent<Rigidbody2D>();
        enemy = walker.AddComponent<GroundEnemie>();
        enemy.deadType = 0;
        enemy.normalSpeed = 2;
        enemy.chasingSpeed = 4;
        ground.enemies = new List<GroundEnemie> { enemy };
        Thing(8, 1, 0.5f, 2, true).AddComponent<TurningPoint>();
        Thing(16, 1, 0.5f, 2, true).AddComponent<TurningPoint>();

        GameObject flyer = Thing(24, 5, 0.8f, 0.5f, true);
        flyer.AddComponent<Animator>();
        bat = flyer.AddComponent<Bat>();
        bat.radius = 3;
        bat.speed = 3;
        Thing(32, 0.25f, 2, 0.5f, true).AddComponent<Espino>();

        GameObject rock = Thing(40, 5, 0.5f, 1, false);
        // A second, trigger box: offset -2.75 puts its centre at y 2.25, so its 4.5 height spans y
        // 0 to 4.5, from the ground to the bottom of the rock's own box.
        Collider2D zone = rock.AddComponent<Collider2D>();
        zone.isTrigger = true;
        zone.offset = new Vector2(0, -2.75f);
        zone.size = new Vector2(1, 4.5f);
        // Kinematic keeps the physics step from applying gravity to the rock, and also lets the
        // rock act as a floor for moving bodies.
        rock.AddComponent<Rigidbody2D>().isKinematic = true;
        stalactite = rock.AddComponent<Stalagtist>();

        GameObject hopper = Thing(50, 0.5f, 1, 1, true);
        frog = hopper.AddComponent<Frog>();
        frog.isMoving = true;
        Serialize(frog, "m_anim", hopper.AddComponent<Animator>());
        Serialize(frog, "m_renderer", hopper.AddComponent<SpriteRenderer>());
        Serialize(frog, "m_audio", hopper.AddComponent<AudioSource>());

        panel = new GameObject();
        panel.SetActive(false);
        Thing(60, 2, 2, 4, true).AddComponent<Win>().panel = panel;

        camera = new GameObject().AddComponent<FollowLerp>();
        camera.target = player.transform;
        camera.speed = 2;
        follower = new GameObject().AddComponent<SimpleFollower>();
        follower.speed = 10;
        follower.SetTarget(player.transform);
        follower.SetOffsetX(2);
        follower.SetOffsetY(1);
        follower.SetOffsetZ(-10);

        GameObject managers = new GameObject();
        manager = managers.AddComponent<LvlManager>();
        manager.player = player;
        manager.anim = managers.AddComponent<Animator>();
        // The death test shows LvlManager loads the scene named here, so a death reloads this
        // level through Load's callback.
        manager.name = SceneName;
        managers.AddComponent<GameManager>();
    }

    /// <summary>
    /// Each object gets one box collider of the given size centred at (x, y), and the GameObject
    /// constructor adds it to the scene list.
    /// </summary>
    static GameObject Thing(float x, float y, float width, float height, bool trigger, string tag = "Untagged")
    {
        GameObject thing = new GameObject { tag = tag };
        thing.transform.position = new Vector3(x, y, 0);
        Collider2D box = thing.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return thing;
    }

    // Sets a private [SerializeField] field, as a scene file does.
    static void Serialize(Animal animal, string field, Component value) =>
        typeof(Animal).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(animal, value);
}
