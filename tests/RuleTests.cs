/*
 * Covers the branches that the job tests never reach: bounds on walking and the camera, delayed
 * player damage, enemy HP and speed rules, the scan cooldown, limits on flower growth and wilting,
 * and the menu while paused. Each test loads the level and drives frames with held keys or Until.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules and branches the jobs rest on, where no job test takes that path.</summary>
public class RuleTests
{
    [Fact]
    public void Walk_StopsAtTheBoundsAndASecondPressTheSameWayDoesNotFlipBack()
    {
        Load();
        // Holding D and then A far longer than needed shows x clamped at plus and minus 20,
        // overrunning by at most 0.11.
        Run(250, "D");
        Assert.InRange(Player.transform.position.x, 20f, 20.11f);
        Run(450, "A");
        Assert.InRange(Player.transform.position.x, -20.11f, -20f);
        Run(1);
        // After an idle frame, A pressed again keeps localScale.x at -1 rather than flipping back.
        Run(5, "A");
        Assert.Equal(-1, Player.transform.localScale.x);
        // The z axis is clamped the same way, at plus and minus 5.
        Run(60, "W");
        Assert.InRange(Player.transform.position.z, 5f, 5.11f);
        Run(120, "S");
        Assert.InRange(Player.transform.position.z, -5.11f, -5f);
    }

    [Fact]
    public void PlayerCharacter_DamageArrivingWhileInvincibleWaitsForTheTimerAndLaterDamageDoesNot()
    {
        Load();
        Run(1);
        // The first DMG of 10 lands on the next frame.
        Character.DMG = 10;
        Run(1);
        Assert.Equal(90, Character.health);
        Character.DMG = 10;
        // A second DMG of 10 set while invincible still shows 90 after 45 frames and 80 by 55, so
        // it lands once the timer ends.
        Run(45);
        Assert.Equal(90, Character.health);
        Run(10);
        Assert.Equal(80, Character.health);
        Run(60);
        // Sixty frames later the timer is clear, and DMG of 10 lands on the very next frame,
        // leaving 70.
        Character.DMG = 10;
        Run(1);
        Assert.Equal(70, Character.health);
    }

    [Fact]
    public void Enemy_AHitInsideInvincibilityFramesDoesNotCountAndHpZeroKills()
    {
        Load();
        var enemy = Settled();
        (enemy.health, enemy.knockBackSpeed) = (10, 0);
        Run(1, "Fire1");
        Run(25);
        // HP stays at 1 through 25 frames of the first punch, so later touches of the same hit do
        // not count.
        Assert.Equal(1, enemy.HP);
        Run(5);
        Run(1, "Fire1");
        Run(3);
        Assert.Empty(All<Enemy>());
        Assert.Single(Lying);
    }

    [Fact]
    public void Enemy_AfterAStopTheChaseResumesAtNoMoreThanHalfMaxSpeed()
    {
        Load();
        var enemy = Spawn(1.5f);
        // Even when forced to maxSpeed before attacking, the enemy resumes at no more than half of
        // it (with 0.05 slack), and its agent uses the same speed.
        enemy.curSpeed = enemy.maxSpeed;
        Until(() => enemy.Attack);
        Until(() => !enemy.Attack);
        Run(1);
        Assert.InRange(enemy.curSpeed, 0, enemy.maxSpeed / 2 + 0.05f);
        Assert.Equal(enemy.curSpeed, enemy.agent.speed);
    }

    [Fact]
    public void Enemy_SlowStyleApproachesSlowlyWithinFifteenAndChargesBeyond()
    {
        Load();
        var enemy = Spawn(-10, slowStyle: true);
        Run(10);
        Assert.True(enemy.SlowApproach);
        Assert.Equal(enemy.slowSpeed, enemy.agent.speed);
        // The slow-style enemy started 10 away, inside 15, and crept at slowSpeed. Moving the
        // player to x 10 puts it about 20 away, so it charges.
        Player.transform.position = new Vector3(10, 0, 1);
        Run(2);
        Assert.False(enemy.SlowApproach);
        Assert.NotEqual(enemy.slowSpeed, enemy.agent.speed);
    }

    [Fact]
    public void PlayerScan_LeavingRangeResetsTheCooldownSoComingBackAttacksAtOnce()
    {
        Load();
        var enemy = Spawn(1.5f);
        var scan = Find<PlayerScan>();
        Until(() => enemy.Attack);
        Until(() => !enemy.Attack);
        Assert.True(scan.currentAttackReset > 0.5f);
        Player.transform.position = new Vector3(-12, 0, 1);
        Run(1);
        // Leaving range takes a single frame to zero the cooldown, clear AttackRange and set
        // charge.
        Assert.Equal((0f, false, true), (scan.currentAttackReset, scan.AttackRange, enemy.charge));
        Player.transform.position = enemy.transform.position;
        Run(3);
        // Because the cooldown was reset, standing on the enemy again brings an attack within
        // three frames.
        Assert.True(enemy.Attack);
    }

    [Fact]
    public void Watering_GrowthStopsAtStageCounterAndWiltingAtOneAndNeedsQ()
    {
        Load();
        var flower = Find<Flower>();
        Player.transform.position = new Vector3(9.5f, 0, 3);
        // Without Q, the flower stays at stage 1.
        Run(100);
        Assert.Equal(1, flower.Stage);
        Run(250, "Q");
        // Growth stops at stage 3 under 250 frames of Q, with a single WaterParticles object.
        Assert.Equal(3, flower.Stage);
        Assert.Equal(1, Count("WaterParticles"));
        var particles = Player.GetComponent<WaterScript>().InGameParticles;
        Until(() => flower.Stage == 1, 600);
        Run(300);
        Assert.Equal(1, flower.Stage);
        // Wilting halts at stage 1, and InGameParticles still refers to the object made earlier.
        Assert.Same(particles, Player.GetComponent<WaterScript>().InGameParticles);
    }

    [Fact]
    public void CameraAndMenu_StaysOutsideTheMarginsEscapeWorksWhilePausedAndUnknownScenesChangeNothing()
    {
        Load();
        Run(250, "A");
        // With the player at x -20, the camera stops near -14 and goes no further.
        Assert.InRange(Find<CameraController>().transform.position.x, -14.1f, -13.9f);
        Run(1, "Escape");
        Run(1);
        var menu = Find<ButtonManager>();
        Engine.Frame(() => menu.LoadLevel("Nowhere"));
        // An unknown scene name leaves the level, its background and the player in place.
        Assert.Equal(new[] { "Level", "Background" }, Engine.LoadedScenes);
        Assert.NotNull(Player);
        Run(1, "Escape");
        Assert.False(Find<CameraController>().MenuOpen);
        // Escape still works while the game is paused, closing the menu and restoring timeScale 1.
        Assert.Equal(1, Time.timeScale);
    }
}
