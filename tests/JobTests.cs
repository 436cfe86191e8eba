/*
 * Plays one job of the game per test through the Play helpers. Load resets the engine's single
 * shared game and loads a scene. Run then holds keys for a count of frames, or Until runs idle
 * frames until a condition holds. Each test asserts on components found in the live scene. Spawn
 * places an enemy at a chosen x on the player's z line, and Settled gives one already past its
 * first attack. The asserted positions and frame counts are tied to the game's speeds and timers,
 * so changing those shifts the numbers here.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test for each job of the game, played through the start's scenes.</summary>
public class JobTests
{
    [Fact]
    public void Intro_LoadsTheLevelAtTheVideosLastFrame()
    {
        Load("Intro");
        // Load already ran one frame, so the intro must survive 25 more and switch on the 26th,
        // loading the level together with its background.
        Run(25);
        Assert.Equal(new[] { "Intro" }, Engine.LoadedScenes);
        Run(1);
        Assert.Equal(new[] { "Level", "Background" }, Engine.LoadedScenes);
    }

    [Fact]
    public void Background_IsAddedBesideTheLevelBeforeAnyStart()
    {
        Load();
        Assert.Equal(new[] { "Level", "Background" }, Engine.LoadedScenes);
        // Null shows that nothing has given the flower's first surface a material by the end of
        // Load's single frame.
        Assert.Null(Find<Flower>().Surface1.material);
    }

    [Fact]
    public void Walk_MovesFlipsAndSetsRunAndIdle()
    {
        Load();
        // With W and D held together for ten frames, z moves 2 and x moves 1, so forward steps are
        // twice as long as sideways ones.
        Run(10, "W", "D");
        Assert.Equal(2, Player.transform.position.z, 3);
        Assert.Equal(1, Player.transform.position.x, 3);
        Assert.True(Player.Anim.GetBool("Run"));
        // Twenty frames of A carry x from 1 to -1, and localScale.x of -1 shows the sprite flipped
        // to face left.
        Run(20, "A");
        Assert.Equal(-1, Player.transform.position.x, 3);
        Assert.Equal(-1, Player.transform.localScale.x);
        Run(1);
        Assert.True(Player.Anim.GetBool("Idle"));
        Assert.False(Player.Anim.GetBool("Run"));
    }

    [Fact]
    public void Punch_HurtsAndPushesEnemiesWithinTenAndPlaysTheChainedClips()
    {
        Load();
        // The player stands at x 0, so near is 3 away and far 12 away; only near is inside the
        // ten-unit reach, which the health pair (1, 2) then confirms.
        var near = Spawn(3);
        var far = Spawn(-12);
        var hitBox = Player.GetComponent<Animations>().hitBox;
        Run(1, "Fire1");
        Assert.Equal((1, 2), (near.health, far.health));
        Assert.True(near.transform.position.x > 12.5f);
        // Holding D during the punch does not move the player: x is still 0 five frames later.
        Run(2, "D");
        Assert.True(hitBox.activeSelf);
        Assert.Equal(1, Count("Puff"));
        Assert.Equal(Player.GetComponent<Animations>().puffpos.position, All<Transform>().Last(t => t.gameObject.name == "Puff").position);
        // Three more frames switch the hit box off again, so it stays on for only a few frames of
        // the clip.
        Run(3, "D");
        Assert.False(hitBox.activeSelf);
        Assert.Equal(0, Player.transform.position.x);
        // With no key held, the hit box coming back on the frame after Attack clears shows a
        // second, chained clip playing.
        Until(() => !Player.Attack);
        Run(1);
        Assert.True(hitBox.activeSelf);
        // When the chain ends, both flags are clear, a second Puff exists and D moves the player
        // right again.
        Run(20, "D");
        Assert.Equal(2, Count("Puff"));
        Assert.False(Player.Attack);
        Assert.False(Player.Punch2);
        Assert.True(Player.transform.position.x > 0);
    }

    [Fact]
    public void HitboxHit_TakesOneHpAndEasesTheEnemyBackWhileItsAgentIsPaused()
    {
        Load();
        var enemy = Settled();
        Run(1, "Fire1");
        // Three frames after the punch, the enemy is down to 1 HP and its agent is stopped.
        Run(3);
        Assert.Equal(1, enemy.HP);
        Assert.True(enemy.agent.isStopped);
        Run(2);
        Assert.InRange(enemy.transform.position.x, 1f, 3f);
        // Knockback eases the enemy about 9.6 units, and the agent restarts only once targetPos is
        // back to default.
        Until(() => enemy.targetPos == default);
        Assert.InRange(enemy.transform.position.x, 9.5f, 9.7f);
        Assert.False(enemy.agent.isStopped);
    }

    [Fact]
    public void Spawn_MakesEachEnemyOnceWhenDueAndHandsItThePlayer()
    {
        Load();
        var spawner = Find<EnemySpawner>();
        var entry = spawner.enemySpawns[0];
        // The first entry is made due at 0.5, and a plain GameObject without EnemySpawn is put
        // ahead of it; the spawner must step over it.
        entry.GetComponent<EnemySpawn>().spawnTime = 0.5f;
        spawner.enemySpawns.Insert(0, new GameObject("Not a spawn"));
        // Twenty frames leave the half second not yet reached; thirty frames reach it.
        Run(20);
        Assert.Empty(All<Enemy>());
        Run(10);
        var enemy = Assert.Single(All<Enemy>());
        Assert.Same(Player.transform, enemy.PlayerPosition);
        // The list started with three entries: the inserted one stays, the used one is removed and
        // its EnemySpawn is gone, leaving two.
        Assert.Equal(3, spawner.enemySpawns.Count);
        Assert.DoesNotContain(entry, spawner.enemySpawns);
        Assert.Equal(2, All<EnemySpawn>().Length);
        Run(10);
        Assert.Single(All<Enemy>());
    }

    [Fact]
    public void ChaseAndAttack_ChargesFasterThenStopsToAttackOncePerResetTime()
    {
        Load();
        // The enemy appears 6 to the left, so it must move right, toward increasing x, to reach
        // the player.
        var enemy = Spawn(-6);
        Run(2);
        var (x, speed) = (enemy.transform.position.x, enemy.agent.speed);
        Run(20);
        Assert.True(enemy.transform.position.x > x && enemy.agent.speed > speed);
        Until(() => enemy.Attack);
        Assert.True(enemy.agent.isStopped);
        // flipX is true here, with the player on the enemy's right.
        Assert.True(enemy.Sprites.flipX);
        x = enemy.transform.position.x;
        Run(20);
        Assert.Equal(x, enemy.transform.position.x);
        var attacks = 0;
        // This counts only rising edges of Attack: none by loop frame 51 and exactly one by frame
        // 80 set the attack reset time between those bounds.
        for (var i = 0; i < 80; i++)
        {
            var was = enemy.Attack;
            Run(1);
            if (enemy.Attack && !was) attacks++;
            if (i == 50) Assert.Equal(0, attacks);
        }
        Assert.Equal(1, attacks);
    }

    [Fact]
    public void EnemyHurtsPlayer_OnceThenTheTimerAndAtZeroThePlayerDies()
    {
        Load();
        Spawn(2);
        Until(() => Character.health < 100);
        // The first hit takes 10 of 100 and makes the player invincible, so ten more frames bring
        // no second loss.
        Assert.Equal(90, Character.health);
        Assert.True(Character.invincible);
        Run(10);
        Assert.Equal(90, Character.health);
        // Health 10 makes the next hit fatal. The 500-frame limit leaves room for both the
        // invincibility and the enemy's attack reset to run out.
        Character.health = 10;
        Until(() => Player.Death, 500);
        var x = Player.transform.position.x;
        // Once the player is dead, holding A no longer moves them.
        Run(10, "A");
        Assert.Equal(x, Player.transform.position.x);
    }

    [Fact]
    public void EnemyDeath_AtHealthZeroOrInTheTrapLeavesTheCorpseWithItsColliderOn()
    {
        Load();
        // The enemy at 15 is beyond the ten-unit punch, yet it ends up lying at 15, so it died
        // where it stood, in the trap.
        var punched = Spawn(3);
        Spawn(15);
        Run(1);
        // Health 1 makes this single punch fatal.
        punched.health = 1;
        Run(1, "Fire1");
        Run(1);
        Assert.Empty(All<Enemy>());
        Assert.Equal(2, Lying.Length);
        Assert.Contains(Lying, c => c.transform.position.x == 15);
        Assert.All(Lying, c => Assert.True(c.GetComponent<BoxCollider>().enabled));
    }

    [Fact]
    public void Corpses_PickUpLeavesBloodDropMakesADeadOneAndTheBinClearsTheLoad()
    {
        Load();
        // The enemy at 1 with health 1 dies to one punch; 25 idle frames pass before E picks up
        // the corpse.
        Spawn(1).health = 1;
        Run(1);
        Run(1, "Fire1");
        Run(25);
        Run(1, "E");
        Run(1);
        // While a corpse is held, no corpse lies loose, CorpseNumber reads 0 and the corpse
        // detector is switched off.
        Assert.True(Character.holdingCorpse);
        Assert.Equal(0, Character.CorpseNumber);
        Assert.Empty(Lying);
        Assert.False(Character.corpseDetect.activeSelf);
        Run(45, "A");
        // Walking 45 frames while carrying leaves three BloodSplatter objects behind.
        Assert.Equal(3, Count("BloodSplatter"));
        Run(1);
        Run(1, "E");
        Run(1);
        var dropped = Assert.Single(Lying);
        // Dropping turns the carried corpse into a lying one that is dead, with Death set on its
        // animator.
        Assert.True(dropped.dead && dropped.Anim.GetBool("Death"));
        Assert.False(Character.holdingCorpse);
        // This walk ends where E switches the player to DropMode with nothing held.
        Run(55, "A");
        Run(20, "W");
        Run(1, "E");
        Run(1);
        Assert.True(Player.DropMode);
        Assert.False(Character.holdingCorpse);
    }

    [Fact]
    public void Bin_CountsAndRemovesACorpseAndItsScorePopupRisesAndGoes()
    {
        Load();
        var bin = Find<GarbageBinManager>();
        // A corpse placed right on the bin is counted and removed within one frame.
        Object.Instantiate(Character.Corpse[0], bin.transform.position, Quaternion.identity);
        Run(1);
        Assert.Equal(1, bin.corpsesCollected);
        Assert.Empty(Lying);
        var popup = Find<PlusPoints>();
        Run(10);
        Assert.True(popup.transform.position.y > bin.transform.position.y);
        // The popup climbs above the bin within ten frames and is destroyed within seventy.
        Run(60);
        Assert.Null(Find<PlusPoints>());
    }

    [Fact]
    public void Mop_HoldingFire2RemovesTheBloodItTouches()
    {
        Load();
        Player.GetComponent<BloodSplatterManager>().SpawnNewBloodSplatter(new Vector3(1, 0, 0));
        Run(3);
        Assert.Equal(1, Count("BloodSplatter"));
        // Three idle frames leave the blood at x 1; three frames holding Fire2 remove it.
        Run(3, "Fire2");
        Assert.Equal(0, Count("BloodSplatter"));
        Run(1, "Fire2");
        Assert.True(Player.Mop && Player.MopObject.activeSelf);
    }

    [Fact]
    public void Watering_ShowsParticlesAfterTimerFullAndGrowsThenWiltsTheFlower()
    {
        Load();
        var flower = Find<Flower>();
        var water = Player.GetComponent<WaterScript>();
        // This is the spot beside the flower that both watering tests use.
        Player.transform.position = new Vector3(9.5f, 0, 3);
        Run(1, "Q");
        // A single Q frame followed by 30 idle frames does not make the particles.
        Run(30);
        Assert.Null(water.InGameParticles);
        // Fifteen frames of Q show the water object but do not start watering; three more frames
        // do.
        Run(15, "Q");
        Assert.False(water.Watering);
        Assert.True(Player.Water.activeSelf);
        Run(3, "Q");
        Assert.True(water.Watering && water.InGameParticles.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Player.GetComponent<Animations>().particles.isPlaying);
        Player.transform.position = new Vector3(9, 0, 3);
        Run(1, "Q");
        // Pressing Q after moving puts the particles back at PlaceHolder.
        Assert.Equal(water.PlaceHolder.position, water.InGameParticles.transform.position);
        Run(40, "Q");
        // Forty frames of watering raise the flower to stage 2 and give Surface3 the material
        // named Changed.
        Assert.Equal((2, "Changed"), (flower.Stage, flower.Surface3.material.name));
        Run(1);
        Assert.False(water.Watering || Player.Water.activeSelf);
        // One frame without Q stops watering, hides the water object and leaves no WaterParticles
        // object.
        Assert.Equal(0, Count("WaterParticles"));
        Until(() => flower.Stage == 1, 250);
        // Left unwatered, the flower wilts back to stage 1 within 250 frames and its first surface
        // turns Barren.
        Assert.Equal("Barren", flower.Surface1.material.name);
    }

    [Fact]
    public void CameraAndMenu_FollowPauseAndTheButtons()
    {
        Load();
        Run(20, "D");
        // The camera follows one unit to the right of the player.
        Assert.Equal(Player.transform.position.x + 1, Find<CameraController>().transform.position.x);
        Run(1, "Escape");
        Assert.True(Find<CameraController>().MenuOpen);
        // Escape opens the menu and pauses the game with timeScale 0.
        Assert.Equal(0, Time.timeScale);
        var menu = Find<ButtonManager>();
        Engine.Frame(menu.Continue);
        Assert.False(menu.gameObject.activeSelf || Find<CameraController>().MenuOpen);
        Assert.Equal(1, Time.timeScale);
        Engine.Frame(() => menu.LoadLevel("Intro"));
        // LoadLevel replaces both the level and its background with Intro alone.
        Assert.Equal(new[] { "Intro" }, Engine.LoadedScenes);
        menu.QuitGame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SpeechBubble_ShowsARandomLineAboveThePlayerThenHides()
    {
        Load();
        Spawn(6);
        Until(() => Find<SpeechBubbleManager>() != null);
        var bubble = Find<SpeechBubbleManager>();
        Assert.Contains(bubble.TextComponent.text, bubble.texts);
        Run(95);
        Assert.True(bubble.gameObject.activeSelf);
        // Ninety-five frames after appearing, the bubble still follows the player at Offset. It is
        // gone ten frames later.
        Assert.Equal(Player.transform.position + bubble.Offset, bubble.transform.position);
        Run(10);
        Assert.False(bubble.gameObject.activeSelf);
    }
}
