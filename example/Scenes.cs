// The start: does the engine's part on the stand-in of stubs/UnityEngine. It builds each scene from
// the scripts of src/, wired as the Inspector wires them, reads lines of "N KEY..." (the keys held
// for N frames) and prints the screen as one line of text after each.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const int GroundLayer = 3, PlayerLayer = 6;

    public static void Main()
    {
        // Build must be set before the first Load, because Load hands the scene name straight to
        // buildScene.
        Engine.buildScene = Build;
        Engine.Load("Title");
        // The first screen is printed before any frame runs, so no script has had its Start yet.
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Every word after the first must be a KeyCode name, or Enum.Parse throws; "3 Space
            // RightArrow" holds both keys.
            KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
            // The first word is the frame count: "3 Space" runs three frames with Space held. An
            // empty line runs none and only prints the screen again. A first word that is not a
            // number makes int.Parse throw.
            for (int i = words.Length > 0 ? int.Parse(words[0]) : 0; i > 0; i--)
            {
                Engine.Step(keys);
            }
            Console.WriteLine(Screen());
        }
    }

    // The scene's name, each active object with a collider at x,y, the camera's x, then each active Text.
    public static string Screen()
    {
        GameObject[] live = Engine.objects.Where(o => o.activeSelf).ToArray();
        // Objects are filtered, not colliders, so the boss with its two colliders shows once. A
        // Text whose text is still null joins as an empty entry.
        return string.Join(" | ", live.Where(o => o.GetComponent<Collider2D>() != null)
            .Select(o => $"{o.name} {o.transform.position.x:0.0},{o.transform.position.y:0.0}")
            .Prepend(Engine.sceneName)
            .Concat(live.Where(o => o.GetComponent<CameraScript>() != null).Select(o => $"camera {o.transform.position.x:0.0}"))
            .Concat(live.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.text)));
    }

    // An object at x, y; with a parent it follows that parent.
    public static GameObject Point(string name, float x, float y, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        // The parent is set before the position, so the setter stores the offset from the parent.
        // For example, GroundCheck placed at (x, 0) under a player at (x, 0.5) keeps a local (0,
        // -0.5) and moves with the player.
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    // An object at x, y with a box collider w by h.
    public static GameObject Box(string name, float x, float y, float w, float h, bool trigger = false, int layer = 0, GameObject parent = null)
    {
        GameObject o = Point(name, x, y, parent);
        o.layer = layer;
        // The layer set above is what the masks test against: GroundLayer 3 is matched by the mask
        // 1 << 3 = 8.
        Collider2D box = o.AddComponent<Collider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return o;
    }

    public static void Build(string name)
    {
        if (name == "Title")
        {
            new GameObject("Title").AddComponent<StartGame>();
        }
        else if (name == "Level1")
        {
            // The ground top is at y = 0 (centre -1, height 2). The first strip spans x -10 to 40
            // and the second 50 to 80, leaving a gap from 40 to 50.
            Box("Ground", 15, -1, 50, 2, false, GroundLayer);
            Box("Ground", 65, -1, 30, 2, false, GroundLayer);
            // The spikes are 0.5 high and centred at 0.25, so they sit on the ground top from y 0
            // to 0.5. The player made next is handed to them in the same statement.
            HurtPlyer spikes = Box("Spikes", 28, 0.25f, 1, 0.5f, true).AddComponent<HurtPlyer>();
            GameObject player = spikes.player = Player(name, 0);
            for (int i = 0; i < 10; i++)
            {
                // There are ten coins at x 3 to 12, at the player's centre height.
                Box("Coin", 3 + i, 0.5f, 0.5f, 0.5f, true).AddComponent<CoinScript>();
            }

            TextBoxScript sign = Point("Sign", 15, 1).AddComponent<TextBoxScript>();
            sign.gameObject.AddComponent<SignScript>();
            sign.textBox = new GameObject("TextBox");
            sign.theText = sign.textBox.AddComponent<Text>();
            // Sign.txt is read from beside the program; File.ReadAllText throws if it is not
            // there.
            sign.textFile = new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Sign.txt")) };
            sign.ThePlayer = 1 << PlayerLayer;
            sign.whatIsNearby = 1.5f;

            GameObject enemy = Box("Enemy", 21, 0.5f, 1, 1);
            enemy.tag = "Enemy";
            enemy.AddComponent<Rigidbody2D>();
            EnemyScript patrol = enemy.AddComponent<EnemyScript>();
            patrol.MoveSpeed = 2;
            // The turn points have no parent, so they stay put while the enemy moves. OlcPoint
            // below is a child and travels with it.
            patrol.pos1 = Point("TurnLeft", 18, 0.5f);
            patrol.pos2 = Point("TurnRight", 24, 0.5f);
            patrol.Ground = 1 << GroundLayer;
            patrol.OlcPoint = Point("EnemyGroundCheck", 21, -0.1f, enemy);

            // The template stays inactive, so it gets no Update, physics or triggers; the tests
            // find active copies named Spear(Clone).
            GameObject spear = Box("Spear", 0, 0, 1, 0.2f, true);
            spear.SetActive(false);
            spear.AddComponent<Rigidbody2D>().gravityScale = 0;
            spear.AddComponent<SpearProjectile>().velocity = -6;
            SpearSummon trap = new GameObject("SpearTrap").AddComponent<SpearSummon>();
            trap.Spear = spear;
            trap.spSpawn = Point("SpearSpawn", 38, 1);
            trap.StopSpears = Point("StopSpears", 35, 0).transform;
            trap.minRange = 0.5f;
            trap.maxRange = 2.5f;
            trap.player = player;

            // The platform is on the ground layer with no Rigidbody2D, so it counts as solid for
            // landing. At 41.5 it spans x 40 to 43, and at 48.5 it spans 47 to 50, bridging the
            // gap.
            GameObject platform = Box("Platform", 41.5f, -0.25f, 3, 0.5f, false, GroundLayer);
            PlatformScript mover = platform.AddComponent<PlatformScript>();
            mover.Platform = platform;
            mover.leftpt = Point("PlatformLeft", 41.5f, -0.25f).transform;
            mover.rightpt = Point("PlatformRight", 48.5f, -0.25f).transform;

            Box("EndFlag", 75, 1, 1, 2, true).AddComponent<EndFlagScript>().sceneToLoad = "Level2";
        }
        else if (name == "Level2")
        {
            Box("Ground", 200, -1, 60, 2, false, GroundLayer);
            Player(name, 185);
            // The boss's first collider is the solid 2 by 2 box that physics moves. The 2.2
            // trigger added next reaches 0.1 further on each side.
            GameObject boss = Box("Boss", 207, 1, 2, 2);
            Collider2D hurt = boss.AddComponent<Collider2D>();
            hurt.size = new Vector2(2.2f, 2.2f);
            hurt.isTrigger = true;
            boss.AddComponent<Rigidbody2D>();
            BossScript bossScript = boss.AddComponent<BossScript>();
            bossScript.jumpHeight = 8;
            bossScript.drawHere = Point("BossGroundCheck", 207, 0, boss);
            bossScript.whatIsGround = 1 << GroundLayer;

            GameObject bossSpear = Box("BossSpear", 0, 0, 0.2f, 1, true);
            bossSpear.SetActive(false);
            bossSpear.AddComponent<Rigidbody2D>();
            bossSpear.AddComponent<BossSpearScript>().destroyAfter = 2;
            BossSpearSummon rain = new GameObject("SpearRain").AddComponent<BossSpearSummon>();
            rain.bossSpear = bossSpear;
            rain.bspSpawn = Point("RainSpawn", 207, 10);
            rain.resetDelay = 1;

            Box("FinalFlag", 222, 1, 1, 2, true).AddComponent<FinalFlag>();
        }
    }

    // The player with its ground checker and stomp trigger, the camera and the HUD, as each level has them.
    static GameObject Player(string level, float x)
    {
        GameObject player = Box("Player", x, 0.5f, 1, 1, false, PlayerLayer);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        PlayerScript script = player.AddComponent<PlayerScript>();
        script.MoveSpeed = 5;
        script.JumpHeight = 10;
        script.WhatIsGround = 1 << GroundLayer;
        // The player's box spans y 0 to 1, so this point sits at its feet; a radius of 0.2 reaches
        // a ground top at y = 0.
        script.GroundChecker = Point("GroundCheck", x, 0, player).transform;
        script.GroundCheckRadius = 0.2f;
        // The player's own level name is passed in, so a fall reloads the same level.
        script.sceneToLoad2 = level;
        // The world y of -0.15 becomes a local -0.65 under the player. The box spans 0.25 to 0.05
        // below the feet, on layer 0, so it is never taken for ground.
        Box("Stomp", x, -0.15f, 0.8f, 0.2f, true, 0, player).AddComponent<KillEnemy>();

        // The camera is not parented to the player, so only its own script moves it. It starts at
        // y = 2.
        Point("Camera", x, 2).AddComponent<CameraScript>().Target = player;
        LevelScript hud = new GameObject("HUD").AddComponent<LevelScript>();
        hud.coinCountText = new GameObject("CoinText").AddComponent<Text>();
        hud.healthText = new GameObject("LivesText").AddComponent<Text>();
        hud.lvlUpText = new GameObject("LevelUpText").AddComponent<Text>();
        // The level-up message is written once and hidden until it is needed.
        hud.lvlUpText.text = "Level up! One more life";
        hud.lvlUpText.gameObject.SetActive(false);
        return player;
    }
}
