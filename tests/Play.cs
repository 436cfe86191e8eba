using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's stand-in keeps one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the start's scenes and plays them with held keys, as a player does.</summary>
static class Play
{
    /// <summary>Loads a scene as the game would; in the level no spawn comes due unless a test asks.</summary>
    public static void Load(string scene = "Level")
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
        foreach (var spawn in All<EnemySpawn>()) spawn.spawnTime = 1000;
    }

    public static void Run(int frames, params string[] keys)
    {
        Input.Hold(keys);
        for (var i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>Runs frames with no key held until done, for at most max frames.</summary>
    public static void Until(Func<bool> done, int max = 300)
    {
        Input.Hold();
        for (var i = 0; i < max && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    /// <summary>Brings the next spawn entry of that kind due now, at x on the player's line; the spawner makes it this frame.</summary>
    public static Enemy Spawn(float x, bool slowStyle = false)
    {
        var spawn = All<EnemySpawn>().First(s => s.enemyType.GetComponent<Enemy>().SlowStyle == slowStyle);
        spawn.spawnTime = 0;
        spawn.spawnPosition = new Vector3(x, 0, Player.transform.position.z);
        Run(1);
        return All<Enemy>().Last();
    }

    /// <summary>An enemy standing on the player after its first attack, chasing again.</summary>
    public static Enemy Settled()
    {
        var enemy = Spawn(0);
        Until(() => enemy.Attack);
        Until(() => !enemy.Attack && !enemy.agent.isStopped);
        return enemy;
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
    public static int Count(string name) => All<Transform>().Count(t => t.gameObject.name == name);
    public static PlayerController Player => Find<PlayerController>();
    public static PlayerCharacter Character => Find<PlayerCharacter>();
    public static Corpse[] Lying => All<Corpse>().Where(c => c.transform.parent == null).ToArray();
}
