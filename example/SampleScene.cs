// The console start: builds SampleScene in code and plays it from typed commands.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class SampleScene
{
    /// <summary>
    /// Set by Build on each build of the scene; Do and the tests read them.
    /// </summary>
    public static PlayerController player;
    public static TMP_Text score;
    public static Image[] hearts;
    public static Image fill;
    public static GameObject[] enemyPrefabs;

    public static void Main(string[] args)
    {
        // Invariant culture makes "0.5" parse and power print as "0.50" on any locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length > 0)
        {
            // An optional first argument seeds Random so spawns repeat; a non-integer makes
            // int.Parse throw.
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Load();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Do(line));
        }
    }

    public static void Load()
    {
        // One 0.02 s frame after loading runs Start on the scene's active behaviours before the
        // first command.
        SceneManager.scenes["SampleScene"] = Build;
        SceneManager.LoadScene("SampleScene");
        Engine.Frame(0.02f);
    }

    // Passes a command on as the player's input, then tells what the screen shows.
    public static string Do(string line)
    {
        // A blank line gives no words, so FirstOrDefault is null and it reaches default.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The single & runs both TryParse calls, so x and y are always assigned; a missing word is
        // null and fails, so "move 1" reaches default as unknown.
        bool numbers = float.TryParse(words.ElementAtOrDefault(1), out float x) & float.TryParse(words.ElementAtOrDefault(2), out float y);
        switch (words.FirstOrDefault())
        {
            case "move" when numbers: player.OnMove(new InputValue(new Vector2(x, y))); break;
            case "aim" when numbers: Input.mousePosition = new Vector3(x, y); break;
            case "fire": player.OnAttack(new InputValue(1f)); break;
            case "release": player.OnAttack(new InputValue(0f)); break;
            // Frames are 0.02 s, so "wait 50" plays one second; a non-integer count reaches
            // default.
            case "wait" when int.TryParse(words.ElementAtOrDefault(1), out int frames):
                while (frames-- > 0)
                {
                    Engine.Frame(0.02f);
                }
                break;
            case "replay" when player.final.activeSelf:
                player.final.GetComponent<PlayAgain>().Replay();
                Engine.Frame(0.02f);
                break;
            // Outside game over, replay does nothing but still reports status.
            case "replay": break;
            default: return "unknown command: " + line;
        }
        Transform ship = player.transform;
        // Facing is degrees counter-clockwise from up: up (1, 0) gives Atan2(-1, 0) = -90; adding
        // 0 turns a rounded -0 into 0.
        string status = $"score {score.text} | hearts {Hearts} | power {fill.fillAmount:0.00} | ship {Show(ship)} facing {Math.Round(Mathf.Atan2(-ship.up.x, ship.up.y) * Mathf.Rad2Deg) + 0}";
        foreach (GameObject enemy in Live<Enemy>())
        {
            status += $" | {enemy.tag} {Show(enemy.transform)}" + (enemy.GetComponent<Health>() is Health health ? $" hp {health.CurrentHealth}" : "");
        }
        // Bullets are the live trigger colliders; enemy and ship colliders are solid.
        status += $" | bullets {Live<Collider2D>().Count(o => o.GetComponent<Collider2D>().isTrigger)}";
        return player.final.activeSelf ? status + $" | GAME OVER, final score {player.finalScore.text}" : status;
    }

    public static int Hearts => hearts.Count(h => h.enabled);

    public static GameObject[] Live<T>() => Engine.objects.Where(o => o.activeSelf && o.GetComponent<T>() != null).ToArray();

    /// <summary>
    /// Adding 0 prints -0.04 as "0.0" rather than "-0.0".
    /// </summary>
    static string Show(Transform t) => $"({Math.Round(t.position.x, 1) + 0:0.0}, {Math.Round(t.position.y, 1) + 0:0.0})";

    static void Build()
    {
        // Ship-side bodies use layer 0, enemies and their bullets layer 6.
        GameObject bullet = Body<Bullet>("Untagged", 0, 0.1f, true);
        GameObject powerBullet = Body<PowerupBullet>("Untagged", 0, 0.1f, true);
        GameObject enemyBullet = Body<EnemyBulletScript>("Untagged", 6, 0.1f, true, ("force", 3f));
        GameObject ringBullet = Body<Bullet3>("Untagged", 6, 0.1f, true);
        enemyPrefabs = new[] { "Enemy1", "Enemy2", "Enemy3" }.Select(tag => Body<Enemy>(tag, 6, 0.5f, false, ("moveSpeed", 2f))).ToArray();
        // Only the first and third enemies get Health; the second shoots from a point 0.7 to its
        // right.
        Add<Health>(enemyPrefabs[0]);
        Add<EnemyBullet>(enemyPrefabs[1], ("bullet", enemyBullet), ("bulletPos", Make(enemyPrefabs[1], 0.7f, 0)));
        Add<Health>(enemyPrefabs[2]);
        Add<Enemy3Bullets>(enemyPrefabs[2], ("bullet", ringBullet), ("bulletPos", Ring(enemyPrefabs[2], 0.7f)));

        // Body leaves it inactive like a prefab; the ship is switched back on as the live player.
        GameObject ship = Body<Health>("Player", 0, 0.5f, false);
        ship.SetActive(true);
        GameObject final = new();
        final.SetActive(false);
        Add<PlayAgain>(final);
        player = Add<PlayerController>(ship, ("_bulletPrefab", bullet), ("_firingPoint", Make(ship, 0, 0.6f)), ("bulletPos", Ring(ship, 0.6f)),
            ("_specialBulletPrefab", powerBullet), ("final", final), ("finalScore", Add<TMP_Text>(Make(final).gameObject)));
        score = Add<TMP_Text>(new() { tag = "Score" }, ("text", "0"));
        hearts = new[] { Add<Image>(new()), Add<Image>(new()), Add<Image>(new()) };
        Add<HealthBar>(new(), ("_health", ship.GetComponent<Health>()), ("_health1", hearts[0]), ("_health2", hearts[1]), ("_health3", hearts[2]), ("player", player));
        fill = Add<Image>(new());
        // Images start full, so the power bar is emptied.
        fill.fillAmount = 0;
        Add<PowerupBar>(new(), ("_fillBar", fill), ("player", player));
        GameObject spawner = new();
        // Spawn points lie at radius 5 around the spawner, which stays at the origin.
        Add<EnemySpawn>(spawner, ("spawnPoints", Ring(spawner, 5)), ("enemyPrefabs", enemyPrefabs));
    }

    /// <summary>
    /// Parenting comes first, so x, y and angle are world values that Transform converts to local
    /// ones.
    /// </summary>
    static Transform Make(GameObject parent, float x = 0, float y = 0, float angle = 0)
    {
        Transform child = new GameObject().transform;
        child.parent = parent.transform;
        child.position = new Vector3(x, y);
        child.rotation = Quaternion.Euler(0, 0, angle);
        return child;
    }

    // A prefab, kept inactive so that it never runs.
    static GameObject Body<T>(string tag, int layer, float radius, bool trigger, params (string, object)[] fields) where T : Component, new()
    {
        GameObject o = new() { tag = tag, layer = layer };
        o.AddComponent<Rigidbody2D>();
        Add<Collider2D>(o, ("radius", radius), ("isTrigger", trigger));
        Add<T>(o, fields);
        o.SetActive(false);
        return o;
    }

    // Eight points round the object, turned outward.
    static Transform[] Ring(GameObject centre, float radius) => Enumerable.Range(0, 8).Select(i => Make(centre, radius * (float)Math.Cos(i * Math.PI / 4), radius * (float)Math.Sin(i * Math.PI / 4), i * 45 - 90)).ToArray();

    // Sets serialized fields by name, as Unity's scene loader does.
    static T Add<T>(GameObject o, params (string name, object value)[] fields) where T : Component, new()
    {
        T component = o.AddComponent<T>();
        foreach (var (name, value) in fields)
        {
            // Fields are looked up on T; an unknown name gives null and throws, and a wrongly
            // typed value makes SetValue throw.
            typeof(T).GetField(name, Engine.Members).SetValue(component, value);
        }
        return component;
    }
}
