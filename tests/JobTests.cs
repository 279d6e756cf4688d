/*
 * Each test loads a scene from example/, drives it with Engine.Step and checks positions, static
 * counters and scene names. PlayerScript, LevelScript and BossScript keep their counters in static
 * fields, and the Engine lists are static too. The constructor therefore resets those fields
 * before every test, and the assembly attribute turns off parallel runs so tests never share a
 * live scene. Frame counts convert to time at 60 frames a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md on the scenes that example/ builds, with the branches each rests on.
public class JobTests
{
    /// <summary>
    /// This is one frame of gravity: 9.81 / 60 ≈ 0.1635 units a second of speed.
    /// </summary>
    const float Gravity = 9.81f / 60;

    public JobTests()
    {
        PlayerScript.lives = 1;
        PlayerScript.isMoving = false;
        LevelScript.coinCount = 0;
        BossScript.isAlive = false;
        Engine.buildScene = Scenes.Build;
    }

    /// <summary>
    /// This gives the first object with the name, or null when none is left.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    static void Put(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);

    static void Steps(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(keys);
        }
    }

    [Fact]
    public void AnyKeyOnTheTitleLoadsLevel1()
    {
        Engine.Load("Title");
        // With no key held for five frames, the title stays put.
        Steps(5);
        Assert.Equal("Title", Engine.sceneName);
        // The new scene is loaded at the end of the same frame that saw the key.
        Engine.Step(KeyCode.Return);
        Assert.Equal("Level1", Engine.sceneName);
    }

    [Fact]
    public void PlayerRunsAndJumpsOnlyFromTheGround()
    {
        Engine.Load("Level1");
        Steps(5);
        Rigidbody2D body = Find("Player").GetComponent<Rigidbody2D>();
        Engine.Step(KeyCode.RightArrow);
        Assert.Equal(5, body.velocity.x);
        Assert.True(PlayerScript.isMoving);
        Engine.Step(KeyCode.LeftArrow);
        Assert.Equal(-5, body.velocity.x);
        Engine.Step();
        Assert.Equal(0, body.velocity.x);
        Assert.False(PlayerScript.isMoving);

        // Space held while rising: plain gravity; let go: LowJumpMultiplier - 1 more.
        Engine.Step(KeyCode.Space);
        // The jump frame ends at 10 minus the engine's single frame of gravity.
        Assert.Equal(10 - Gravity, body.velocity.y, 2);
        Engine.Step();
        // This frame loses two frames' worth of gravity, one from the engine and one from the
        // script, giving 10 − 3 × Gravity in total.
        Assert.Equal(10 - 3 * Gravity, body.velocity.y, 2);

        // Falling, in mid-air: Space jumps not, and FallMultiplier - 1 more gravity is added.
        Steps(40);
        float falling = body.velocity.y;
        Engine.Step(KeyCode.Space);
        // While falling, a frame loses 2.5 × Gravity: 1 from the engine and 1.5 added by the
        // script.
        Assert.Equal(falling - 2.5f * Gravity, body.velocity.y, 2);
    }

    [Fact]
    public void CameraFollowsThePlayerOnXOnly()
    {
        Engine.Load("Level1");
        Put("Player", 30, 6);
        Engine.Step();
        Vector3 camera = Find("Camera").transform.position;
        // The player was placed at y = 6, yet the camera stays at its starting height of 2.
        Assert.Equal(30, camera.x);
        Assert.Equal(2, camera.y);
    }

    [Fact]
    public void CoinsFillTheMeterThatGivesALifeBelowThree()
    {
        Engine.Load("Level1");
        GameObject coin = Find("Coin");
        // The player's box at x = 3 overlaps the first coin, which is gone once that frame ends.
        Put("Player", 3, 0.5f);
        Steps(2);
        Assert.DoesNotContain(coin, Engine.objects);
        Assert.Equal("Coin o` Meter: 10%", Find("CoinText").GetComponent<Text>().text);
        Assert.Equal("Lives: 1", Find("LivesText").GetComponent<Text>().text);

        GameObject levelUp = Find("LevelUpText");
        // 90 plus the coin at x = 4 fills the meter to 100, which empties it and raises lives from
        // 1 to 2.
        LevelScript.coinCount = 90;
        Put("Player", 4, 0.5f);
        Steps(2);
        Assert.Equal(0, LevelScript.coinCount);
        Assert.Equal(2, PlayerScript.lives);
        Assert.True(levelUp.activeSelf);
        // 120 frames, two seconds, are enough for the message to hide again.
        Steps(120);
        Assert.False(levelUp.activeSelf);

        // A full meter at 3 lives empties and gives nothing; lives never stay above 3.
        PlayerScript.lives = 3;
        LevelScript.coinCount = 100;
        Engine.Step();
        Assert.Equal(0, LevelScript.coinCount);
        Assert.Equal(3, PlayerScript.lives);
        Assert.False(levelUp.activeSelf);
        PlayerScript.lives = 5;
        Engine.Step();
        Assert.Equal(3, PlayerScript.lives);
    }

    [Fact]
    public void SpikesAndFallsTakeLivesAndTheLevelRestarts()
    {
        Engine.Load("Level1");
        PlayerScript.lives = 2;
        LevelScript.coinCount = 40;
        // The player at y = 0.5 spans 0 to 1, overlapping the spikes' 0 to 0.5, so one frame costs
        // a life.
        Put("Player", 28, 0.5f);
        Engine.Step();
        Assert.Equal(1, PlayerScript.lives);

        GameObject player = Find("Player");
        // Far below the ground, two frames are enough to reload Level1 with a new player. Lives
        // stay at 1 and the coins are cleared.
        Put("Player", 45, -24);
        Steps(2);
        Assert.Equal("Level1", Engine.sceneName);
        Assert.NotSame(player, Find("Player"));
        Assert.Equal(1, PlayerScript.lives);
        Assert.Equal(0, LevelScript.coinCount);

        // At 0 lives the spikes take nothing.
        Engine.Load("End");
        GameObject body = Scenes.Box("Player", 0, 0, 1, 1);
        body.tag = "Player";
        Scenes.Box("Spikes", 0, 0, 1, 1, true).AddComponent<HurtPlyer>().player = body;
        PlayerScript.lives = 0;
        Engine.Step();
        Assert.Equal(0, PlayerScript.lives);
    }

    [Fact]
    public void EnemyPatrolsBetweenItsPointsAndKeepsItsFallEitherWay()
    {
        Engine.Load("Level1");
        Transform enemy = Find("Enemy").transform;
        float least = 99, most = 0;
        // The enemy is watched for 600 frames, ten seconds, long enough to reach both turn points.
        for (int i = 0; i < 600; i++)
        {
            Engine.Step();
            least = System.Math.Min(least, enemy.position.x);
            most = System.Math.Max(most, enemy.position.x);
        }
        Assert.InRange(least, 17.9f, 18);
        Assert.InRange(most, 24, 24.1f);

        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        foreach (bool right in new[] { true, false })
        {
            enemy.GetComponent<EnemyScript>().movingRight = right;
            enemy.position = new Vector3(21, 1, 0);
            body.velocity = new Vector2(0, -3);
            Engine.Step();
            // Either direction keeps the fall: −3 less one frame of gravity.
            Assert.Equal(-3 - Gravity, body.velocity.y, 2);
        }
    }

    [Fact]
    public void StompTriggerDestroysTheEnemy()
    {
        Engine.Load("Level1");
        GameObject enemy = Find("Enemy");
        // The stomp box sits 0.65 below the player's centre, at y 0.95, spanning 0.85 to 1.05.
        // That overlaps the enemy's 0 to 1, while the player's own box, 1.1 to 2.1, stays clear of
        // it.
        Put("Player", 21, 1.6f);
        Engine.Step();
        Assert.DoesNotContain(enemy, Engine.objects);
    }

    [Fact]
    public void PlatformGoesBackAndForthAtTwoUnitsASecond()
    {
        Engine.Load("Level1");
        Transform platform = Find("Platform").transform;
        Steps(60);
        // 60 frames at 2 units a second move the platform from 41.5 to 43.5.
        Assert.Equal(43.5f, platform.position.x, 1);
        Steps(240);
        // 300 frames come to 10 units: 7 out to 48.5 and 3 back, ending at 45.5.
        Assert.Equal(45.5f, platform.position.x, 1);
    }

    [Fact]
    public void SpearTrapShootsOnlyWhileThePlayerMovesBeforeStopSpears()
    {
        Engine.Load("Level1");
        Steps(200);
        // At x = 52 the player is past StopSpears at 35, so no spear comes however long it runs.
        Put("Player", 52, 0.5f);
        Steps(100, KeyCode.RightArrow);
        Assert.Null(Find("Spear(Clone)"));

        Put("Player", 0, 0.5f);
        // From x = 0, 95 frames at 5 units a second bring the player about 7.9 units before the
        // spear is checked.
        Steps(95, KeyCode.RightArrow);
        GameObject spear = Find("Spear(Clone)");
        Assert.InRange(spear.transform.position.y, 0.5f, 2.5f);
        Assert.Equal(-6, spear.GetComponent<Rigidbody2D>().velocity.x);
        spear.transform.position = Find("Player").transform.position;
        Engine.Step();
        // The constructor left one life, and the spear takes it.
        Assert.Equal(0, PlayerScript.lives);

        // A rigidbody assigned to a spear is the one it drives.
        Rigidbody2D assigned = new GameObject("Other").AddComponent<Rigidbody2D>();
        SpearProjectile projectile = Scenes.Box("Spear", 0, 5, 1, 1).AddComponent<SpearProjectile>();
        projectile.gameObject.AddComponent<Rigidbody2D>();
        projectile.spRigidbody = assigned;
        projectile.velocity = 3;
        Engine.Step();
        Assert.Same(assigned, projectile.spRigidbody);
        Assert.Equal(3, assigned.velocity.x);
    }

    [Fact]
    public void BossJumpsHurtsAndRainsSpears()
    {
        Engine.Load("Level2");
        Rigidbody2D boss = Find("Boss").GetComponent<Rigidbody2D>();
        int first = 0, jumps = 0;
        for (int i = 1; i <= 450; i++)
        {
            Engine.Step();
            // A jump of 8 shows as 8 less one frame of gravity, about 7.84, so anything above 7.8
            // marks a jump frame.
            if (boss.velocity.y > 7.8f)
            {
                first = jumps++ == 0 ? i : first;
            }
        }
        // The first jump comes between frames 60 and 181, about one to three seconds.
        Assert.InRange(first, 60, 181);
        Assert.True(jumps >= 2);
        GameObject[] spears = Engine.objects.Where(o => o.name == "BossSpear(Clone)").ToArray();
        Assert.Equal(2, spears.Length);
        Assert.All(spears, s => Assert.InRange(s.transform.position.x, 198, 217));

        PlayerScript.lives = 3;
        // Standing on the boss puts the player inside its 2.2 trigger, which costs one life.
        Put("Player", boss.transform.position.x, boss.transform.position.y);
        Engine.Step();
        Assert.Equal(2, PlayerScript.lives);
        // The player first steps away, so the later touch is the spear's alone.
        Put("Player", 185, 0.5f);
        Engine.Step();
        Find("BossSpear(Clone)").transform.position = new Vector3(185, 0.5f, 0);
        Engine.Step();
        Assert.Equal(1, PlayerScript.lives);
    }

    [Fact]
    public void SignShowsItsLinesOneAtATimeAndStartsAgainWhenLeft()
    {
        Engine.Load("Level1");
        Engine.Step();
        GameObject sign = Find("Sign"), box = Find("TextBox");
        Text text = box.GetComponent<Text>();
        string[] lines = sign.GetComponent<TextBoxScript>().textLines;
        Assert.Equal(0.1f, sign.transform.position.z);
        Assert.False(box.activeSelf);

        Put("Player", 15, 0.5f);
        Engine.Step();
        Assert.Equal(lines[0], text.text);
        Engine.Step(KeyCode.Return);
        Engine.Step();
        Assert.Equal(lines[1], text.text);
        Put("Player", 10, 0.5f);
        Engine.Step();
        Assert.False(box.activeSelf);
        Put("Player", 15, 0.5f);
        Engine.Step();
        Assert.Equal(lines[0], text.text);

        for (int i = 0; i < lines.Length; i++)
        {
            Assert.True(box.activeSelf);
            Engine.Step(KeyCode.Return);
            Engine.Step();
        }
        Assert.False(box.activeSelf);
        Put("Player", 10, 0.5f);
        Engine.Step();
        Put("Player", 15, 0.5f);
        Engine.Step();
        Assert.Equal(lines[0], text.text);
    }

    [Fact]
    public void EndFlagLoadsItsScene()
    {
        Engine.Load("Level1");
        Put("Player", 75, 0.5f);
        Engine.Step();
        Assert.Equal("Level2", Engine.sceneName);
    }

    [Fact]
    public void FinalFlagKillsTheBossAndEndsLater()
    {
        Engine.Load("Level2");
        Steps(10);
        Put("Player", 222, 0.5f);
        Engine.Step();
        Assert.False(BossScript.isAlive);
        // 180 frames after the flag, the boss and its spears are gone but the scene is still
        // Level2.
        Steps(180);
        Assert.Null(Find("Boss"));
        Assert.Null(Find("BossSpear(Clone)"));
        Assert.Equal("Level2", Engine.sceneName);
        Steps(35);
        // End loads within the next 35 frames.
        Assert.Equal("End", Engine.sceneName);
    }
}
