/*
 * Builds the level as scene 0 and drives it from standard input, one frame per line, printing the
 * ship, lasers, score and scene contents after each frame. Main only asks for the load, so the
 * level is actually built at the start of the first frame. Level sets the scripts' private fields
 * by reflection through Set and keeps its two prefabs out of Loop.objects.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part: builds the level that the Unity scene holds and runs frames from input.
public static class Program
{
    public static void Main()
    {
        Loop.scenes[0] = Level;
        SceneManager.LoadScene(0);
        // Quit is checked before each read, so once a frame calls Application.Quit no further line
        // is read; reading also stops at end of input.
        for (string line; !Application.quitCalled && (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
        if (Application.quitCalled)
            Console.WriteLine("quit");
    }

    public static void Level()
    {
        var effects = new GameObject("Effects") { tag = "vfx" };
        new GameObject("Music").AddComponent<MusicPlayer>();
        var score = new GameObject("Score");
        score.AddComponent<TMP_Text>();
        score.AddComponent<ScoreBoard>();
        var ship = new GameObject("Ship");
        ship.transform.parent = new GameObject("Rig").transform;
        ship.AddComponent<MeshRenderer>();
        ship.AddComponent<BoxCollider>();
        // Select is lazy: Laser1 and Laser2 are made only when ToArray runs inside the Set call,
        // after AddComponent has already run Awake on PlayerControls, so they follow Ship and Rig
        // in Loop.objects.
        var lasers = new[] { "Laser1", "Laser2" }.Select(name => new GameObject(name).AddComponent<ParticleSystem>().gameObject);
        Set(ship.AddComponent<PlayerControls>(), "lazers", lasers.ToArray());
        var explosion = Prefab("Explosion");
        Set(ship.AddComponent<CollisionHandler>(), "crashVFX", explosion, "adult", effects);
        var spark = Prefab("Spark");
        foreach (var name in new[] { "Enemy1", "Enemy2" })
        {
            var enemy = new GameObject(name);
            enemy.AddComponent<MeshRenderer>();
            enemy.AddComponent<BoxCollider>();
            Set(enemy.AddComponent<Enemy>(), "enemyvfx", explosion, "enemysfx", explosion, "ouchfx", spark);
        }
    }

    public static string Run(string line)
    {
        var dt = 0.1f;
        Action touches = null;
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var pair = word.Split('=');
            // Touches are collected in word order and look up their target by name only when Loop
            // runs them, so "hit:Enemy1" sends OnParticleCollision with Laser1 to Enemy1's
            // components after that frame's Start calls.
            if (word.StartsWith("hit:"))
                touches += () => Touch(word[4..], "OnParticleCollision", GameObject.Find("Laser1"));
            else if (word == "crash")
                touches += () => Touch("Ship", "OnTriggerEnter", new BoxCollider());
            else if (pair[0] == "dt")
                dt = float.Parse(pair[1]);
            else
                Input.values[pair[0]] = pair.Length > 1 ? float.Parse(pair[1]) : 1;
        }
        Loop.Frame(dt, touches);
        var ship = GameObject.Find("Ship").transform;
        var lasers = GameObject.Find("Laser1").GetComponent<ParticleSystem>().emission.enabled ? "on" : "off";
        var score = GameObject.Find("Score").GetComponent<TMP_Text>().text;
        return $"t={Time.time:0.##} ship={ship.localPosition} angles={ship.localRotation.eulerAngles} lasers={lasers} " +
            $"score={score} scene={string.Join(",", Loop.objects.Select(g => g.name))}";
    }

    // Unity sends collisions only to an object whose collider is on.
    static void Touch(string name, string message, object other)
    {
        // Gives nothing when the object is gone from Loop.objects or has no Collider.
        var collider = GameObject.Find(name)?.GetComponent<Collider>();
        if (collider?.enabled == true)
            collider.gameObject.SendMessage(message, other);
    }

    // An object kept out of the scene, to be instantiated.
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        // Once out of Loop.objects, Frame never starts or updates its scripts and Find cannot
        // return it, yet Instantiate can still copy it.
        Loop.objects.Remove(prefab);
        prefab.AddComponent<SelfDestruct>();
        return prefab;
    }

    // Sets the fields that the scene file would: name, value, name, value...
    static void Set(Component script, params object[] fields)
    {
        // Takes the arguments two at a time; GetField looks only at non-public instance fields.
        for (var i = 0; i < fields.Length; i += 2)
            script.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
    }
}
