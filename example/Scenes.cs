// The host's part of the game: the scenes, built in code as the scene files would set them up.
// Scene files and art are not written: art is a blank placeholder (a named Material, an empty
// SpriteRenderer).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes
{
    /// <summary>Registers the scenes in build order: 0 Intro, 1 Level, 2 Background.</summary>
    public static void Register()
    {
        // The order sets the build indices, and the start loads index 0, so Intro must stay first;
        // the name "Background" must match the one Level gives its loader.
        Engine.AddScene("Intro", Intro);
        Engine.AddScene("Level", Level);
        // The Background scene holds only a single object named Ground.
        Engine.AddScene("Background", () => new GameObject("Ground"));
    }

    static void Intro()
    {
        var video = new GameObject("Intro Video");
        // The VideoPlayer here moves one frame per engine frame from -1 and stops at frameCount -
        // 1. A length of 25 therefore reaches its last frame, 24, after 25 frames.
        video.AddComponent<VideoPlayer>().frameCount = 25;
        video.AddComponent<VideoPlayerScript>();
    }

    /// <summary>
    /// Sets the parent first, then the local position. The parent setter keeps the old world
    /// position, so writing localPosition before it would be lost. Example: Child(player, "HitBox",
    /// 1) with the player at (0, 0, 1) and scale 1 ends at world (1, 0, 1).
    /// </summary>
    static GameObject Place(GameObject go, float x, float z, Transform parent = null)
    {
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// Children are always placed at height 0; callers that need a height set it afterwards.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x = 0, float z = 0) =>
        Place(new GameObject(name), x, z, parent.transform);

    static BoxCollider Box(GameObject go, float x, float y, float z)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        return box;
    }

    /// <summary>
    /// Returns the same object, inactive. While a scene is being built, no Awake runs anyway, so
    /// this only decides whether the object's components are live once the build ends.
    /// </summary>
    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Runs while the engine is building "Level", so every new GameObject here becomes a root of
    /// that scene and gets Awake after the whole build. Objects from Engine.Prefab stay outside any
    /// scene as assets until they are instantiated.
    /// </summary>
    static void Level()
    {
        new GameObject("Level Loader").AddComponent<LoadBackground>().BackgroundLevel = "Background";
        new GameObject("Score").AddComponent<ScoreTracking>();

        var player = Place(new GameObject("Player") { tag = "Player" }, 0, 1);
        Box(player, 1, 2, 1);
        var anim = player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        var controller = player.AddComponent<PlayerController>();
        var character = player.AddComponent<PlayerCharacter>();
        var animations = player.AddComponent<Animations>();
        var water = player.AddComponent<WaterScript>();
        // The blood splatter asset is a flat 1 × 0.2 × 1 box. The status line counts scene boxes
        // named BloodSplatter, so copies must keep this name.
        player.AddComponent<BloodSplatterManager>().BloodSplatter = Asset("BloodSplatter", 1, 0.2f, 1);

        // The hit box sits one unit along x from the player and is tagged Damage.
        var hitBox = Child(player, "HitBox", 1);
        hitBox.tag = "Damage";
        Box(hitBox, 2, 2, 2);
        var detector = Child(player, "CorpseDetect");
        Box(detector, 2, 2, 2);
        var detect = detector.AddComponent<CorpseDetect>();
        detect.Self = detector;
        detect.PlayerC = player;
        var mop = Child(player, "Mop", 1);
        Box(mop, 1.5f, 1, 1.5f);
        mop.AddComponent<MopCollision>();
        var placeHolder = Child(player, "PlaceHolder", 1.5f);
        // Child put the placeholder at height 0, so its height of 1 is written here: local (1.5,
        // 1, 0), which is world (1.5, 1, 1) with the player at z 1.
        placeHolder.transform.localPosition = new Vector3(1.5f, 1, 0);

        controller.PlayerC = player;
        controller.movementSpeed = 5;
        controller.R = true;
        (controller.MinX, controller.MaxX, controller.MinY, controller.MaxY) = (-20, 20, -5, 5);
        controller.Anim = anim;
        // Water and mop start inactive. Their scripts only run, and FindObjectOfType only sees
        // them, once they are activated.
        controller.Water = Off(Child(player, "Water"));
        controller.MopObject = Off(mop);

        // This is the same detector object that CorpseDetect.Self refers to, so both start
        // inactive together.
        character.corpseDetect = Off(detector);
        // The corpse comes from DeadCorpse, an asset outside every scene, so it stays out of the
        // status counts until it is instantiated.
        character.Corpse = new[] { DeadCorpse() };
        character.Playerposition = player.transform;
        character.playerController = controller;
        character.invincibilityFrames = 1;
        character.minDistanceBetweenBloodSplatterPoints = 2;

        animations.Anim = anim;
        animations.PlayerC = player;
        animations.playerController = controller;
        animations.puffpos = Child(player, "PuffPos", 1).transform;
        // Puff is a bare asset with no components besides its transform.
        animations.Puff = Engine.Prefab("Puff");
        animations.particles = placeHolder.AddComponent<ParticleSystem>();
        animations.hitBox = Off(hitBox);

        // The water particles are an asset too; only their copies would enter the scene.
        var particles = Asset("WaterParticles", 1, 1, 1);
        particles.AddComponent<ParticleSystem>();
        water.Particles = particles;
        water.PlaceHolder = placeHolder.transform;
        water.TimerFull = 0.3f;

        // The clips' events: a punch locks movement, shows the hitbox and the puff, chains into the
        // third punch, and that one frees movement and ends the combo. Watering starts the water.
        anim.AddClip("Punch2", new(0, "SetAttacking", 0), new(0.04f, "ActivateHitbox"), new(0.04f, "DoPuff"), new(0.2f, "ThirdPunch"));
        // Events that share a time are sent in the listed order, so EndPunch runs before
        // OffPunch3. Clip time grows by Time.deltaTime, so at timeScale 0 only the events at time
        // 0 ever fire.
        anim.AddClip("Punch3", new(0, "SetAttacking", 0), new(0.04f, "ActivateHitbox"), new(0.04f, "DoPuff"),
            new(0.2f, "SetAttacking", 1), new(0.24f, "EndPunch"), new(0.24f, "OffPunch3"));
        anim.AddClip("Water", new(0, "StartWater"), new(0.1f, "Water"));

        // The bubble is a root object, not a child of the player. Player and Offset (0, 3, 0) are
        // kept for its script.
        var bubble = Off(new GameObject("Speech Bubble"));
        var speech = bubble.AddComponent<SpeechBubbleManager>();
        speech.Player = player;
        speech.Offset = new Vector3(0, 3, 0);
        speech.texts = new List<string> { "Not on my clean floor!", "Here comes more mopping.", "Keep your distance!" };
        speech.TextComponent = bubble.AddComponent<Text>();
        // The speech trigger spans 8 × 2 × 8 around the player.
        var speechTrigger = Child(player, "Speech Trigger");
        Box(speechTrigger, 8, 2, 8);
        speechTrigger.AddComponent<SpeechbubbleTriggerScript>().Speechbubble = bubble;

        var camera = Place(new GameObject("Main Camera"), 1, -15);
        var follow = camera.AddComponent<CameraController>();
        follow.PlayerCharacter = player;
        (follow.LeftMargin, follow.RightMargin) = (-20, 25);
        // The menu starts inactive, so FindObjectOfType<ButtonManager> gives null and the start
        // answers "no menu is open" until it is activated.
        follow.Menu = Off(new GameObject("Menu"));
        var buttons = follow.Menu.AddComponent<ButtonManager>();
        buttons.HasCamera = true;
        buttons.Camera = camera;

        // The spawner holds three spawns at times 1, 8 and 14; only the second uses the slow enemy
        // style. Spawn objects live in the scene, while the enemies they name are assets.
        var spawner = new GameObject("Enemy Spawner").AddComponent<EnemySpawner>();
        spawner.PlayerCharacter = player;
        spawner.enemySpawns = new List<GameObject>
        {
            Spawn(1, EnemyPrefab(false), 6, 1),
            Spawn(8, EnemyPrefab(true), -19, -3),
            Spawn(14, EnemyPrefab(false), 19, 2),
        };

        // Tags compare by exact string, so the non-ASCII name must match the tag other scripts ask
        // for, letter for letter.
        var bin = Place(new GameObject("BioMüll") { tag = "BioMüll" }, -10, 3);
        Box(bin, 2, 2, 2);
        // The score popup is an asset; the bin keeps its GameObject, not the PlusPoints component.
        var points = Engine.Prefab("PlusPoints").AddComponent<PlusPoints>();
        (points.speed, points.borderY) = (0.05f, 3);
        bin.AddComponent<GarbageBinManager>().scoreUi = points.gameObject;

        var flowerObject = Place(new GameObject("Flower"), 10, 4);
        Box(flowerObject, 2, 2, 2);
        var flower = flowerObject.AddComponent<Flower>();
        flower.Surface1 = Child(flowerObject, "Leaves").AddComponent<Renderer>();
        flower.Surface2 = Child(flowerObject, "Stem").AddComponent<Renderer>();
        flower.Surface3 = Child(flowerObject, "Blossom").AddComponent<Renderer>();
        // The surfaces start with no material, so the status line prints an empty name for
        // Surface1 until one is assigned.
        flower.Barren = new Material { name = "Barren" };
        flower.Changed = new Material { name = "Changed" };
        flower.Blooming = new Material { name = "Blooming" };
        (flower.StageCounter, flower.Stage, flower.BigTime, flower.MidRandom, flower.variance) = (3, 1, 1, 4, 1);

        var trap = Place(new GameObject("Trap"), 15, 0);
        // The trap box is 10 deep in z, covering z -5 to 5 around its centre at x 15.
        Box(trap, 2, 2, 10);
        trap.AddComponent<Damage>();
    }

    /// <summary>
    /// Creates a named asset outside every scene, with a box collider of the given size.
    /// </summary>
    static GameObject Asset(string name, float x, float y, float z)
    {
        var go = Engine.Prefab(name);
        Box(go, x, y, z);
        return go;
    }

    static GameObject DeadCorpse()
    {
        // The corpse asset has a 1 × 1 × 1 box, the Corpse tag and its own Animator, and starts
        // with dead = true.
        var go = Asset("Corpse", 1, 1, 1);
        go.tag = "Corpse";
        var corpse = go.AddComponent<Corpse>();
        corpse.Anim = go.AddComponent<Animator>();
        corpse.dead = true;
        return go;
    }

    /// <summary>
    /// The spawn position is always at height 0.
    /// </summary>
    static GameObject Spawn(float time, GameObject enemy, float x, float z)
    {
        var spawn = new GameObject("Spawn").AddComponent<EnemySpawn>();
        (spawn.spawnTime, spawn.enemyType, spawn.spawnPosition) = (time, enemy, new Vector3(x, 0, z));
        return spawn.gameObject;
    }

    static GameObject EnemyPrefab(bool slowStyle)
    {
        var go = Engine.Prefab(slowStyle ? "Slow Enemy" : "Enemy");
        go.tag = "Enemy";
        Box(go, 1, 2, 1);
        var enemy = go.AddComponent<Enemy>();
        enemy.agent = go.AddComponent<NavMeshAgent>();
        enemy.Self = go;
        enemy.SlowStyle = slowStyle;
        (enemy.health, enemy.HP, enemy.startSpeed, enemy.curSpeed, enemy.maxSpeed, enemy.slowSpeed) = (2, 2, 2, 2, 4, 1);
        (enemy.AttackDuration, enemy.InvincibilityFrames) = (0.5f, 0.5f);

        enemy.Visuals = Child(go, "Visuals");
        enemy.Visuals.AddComponent<SpriteRenderer>();
        enemy.Visuals.AddComponent<Animator>();

        enemy.Corpse = Child(go, "Corpse");
        enemy.Corpse.tag = "Corpse";
        // The corpse child's collider starts disabled.
        Box(enemy.Corpse, 1, 1, 1).enabled = false;
        enemy.Corpse.AddComponent<Corpse>();

        // The attack box starts inactive and carries a PlayerDamage of 10.
        enemy.AttackBox = Off(Child(go, "AttackBox"));
        Box(enemy.AttackBox, 3, 2, 3);
        enemy.AttackBox.AddComponent<PlayerDamage>().myDamage = 10;

        // Instantiate rewrites fields that point into the copied tree, so each copy's Owner, Self,
        // agent, Visuals, Corpse and AttackBox refer to that copy's own objects, not to this
        // asset.
        var scan = Child(go, "PlayerScan");
        Box(scan, 3, 2, 3);
        var playerScan = scan.AddComponent<PlayerScan>();
        playerScan.Owner = go;
        playerScan.AttackResetTime = 1.5f;
        return go;
    }
}
