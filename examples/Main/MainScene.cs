// What Unity's Main scene and its prefabs would hold, built in code from the scripts of src/ with plain placeholder values and no art.
// A renderer is drawn as the first character of its material's name.
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
    /// <summary>
    /// Builds one object of the scene. When parent is given, x and y are offsets from it; when
    /// parent is null, they are the world position. A non-null glyph adds a Renderer whose material
    /// carries that name. A radius above zero adds a circle collider of that size, so a radius of 0
    /// leaves the object with no collider.
    /// </summary>
    static GameObject Make(string name, float x, float y, string glyph = null, float radius = 0, string tag = "Untagged", Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        if (glyph != null) g.AddComponent<Renderer>().sharedMaterial = new Material { name = glyph };
        if (radius > 0) g.AddComponent<CircleCollider2D>().radius = radius;
        return g;
    }

    /// <summary>
    /// Places a Text under the canvas. Setting its text prints it at once unless the value equals
    /// the empty starting text, so the labels begun with "" print nothing here.
    /// </summary>
    static Text Label(string name, GameObject canvas, string text)
    {
        var g = new GameObject(name, typeof(RectTransform), typeof(Text));
        g.transform.SetParent(canvas.transform, false);
        var label = g.GetComponent<Text>();
        label.text = text;
        return label;
    }

    public static void Build()
    {
        // The stub camera's orthographicSize is 5, so an aspect of 0.6 gives a view 6 wide and 10
        // high around the origin: x runs from -3 to 3 and y from -5 to 5.
        var camera = Make("Main Camera", 0, 0).AddComponent<Camera>();
        camera.aspect = 0.6f;
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(480, 800);
        Make("Background", 0, 0, " ").AddComponent<BGController>().scrollSpeed = 0.1f;

        // Prefabs stay out of the running scene and only copies made from them run, so these
        // objects serve as templates for the references set below.
        var explosion = Make("Explosion", 0, 0, "*").MakePrefab();
        explosion.AddComponent<DestroyAfterFewSecond>();
        var playerExplosion = Make("PlayerExplosion", 0, 0, "#").MakePrefab();
        playerExplosion.AddComponent<DestroyAfterFewSecond>();
        var shot = Make("Shot", 0, 0, "|", 0.15f, "Shot").MakePrefab();
        var shotController = shot.AddComponent<ShotController>();
        shotController.speed = 8;
        shotController.scoreGain = 10;
        var enemyShot = Make("EnemyShot", 0, 0, ".", 0.1f, "EnemyShot").MakePrefab();
        var enemyShotController = enemyShot.AddComponent<EnemyShotController>();
        enemyShotController.speed = 3;
        enemyShotController.angleError = 10;
        enemyShot.AddComponent<DestroyIfItBecomesInvisible>();
        var scoreValue = new GameObject("ScoreValue", typeof(RectTransform), typeof(Text)).MakePrefab();
        var showValue = scoreValue.AddComponent<ShowValue>();
        showValue.speed = 2;
        showValue.acc = 1;
        showValue.colorLifeSpan = 1;
        var items = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Item 0 is drawn as Y and item 1 as P. Each is tagged with its own index, which is
            // also its itemType.
            items[i] = Make("Item" + i, 0, 0, i == 0 ? "Y" : "P", 0.25f, "Item" + i).MakePrefab();
            var getItems = items[i].AddComponent<GetItems>();
            getItems.itemType = i;
            getItems.barrierGain = 0.5f;
            var move = items[i].AddComponent<MoveCapsule>();
            move.duration = 0.5f;
            move.speed = 1;
            move.cycle = 0.5f;
            items[i].AddComponent<DestroyIfItBecomesInvisible>();
        }

        // Formations 0 to 12: a row of enemies above the view; 13 to 15: carriers that bring bosses of type 0, 1 and 2.
        var formations = new GameObject[16];
        for (int i = 0; i < 13; i++)
        {
            formations[i] = Make("Formation" + i, 0, 6).MakePrefab();
            var set = formations[i].AddComponent<EnemySet>();
            // SetType cycles through 0, 1 and 2 as the index rises.
            set.SetType = i % 3;
            // The x part steps with i % 5, always with a y of 1: i = 0 gives -0.1, i = 2 gives 0
            // and i = 4 gives 0.1.
            set.moveVec = new Vector3((i % 5 - 2) * 0.05f, 1, 0);
            // Formations hold 3 to 6 enemies; for example, i = 3 gives 3 + 3 = 6.
            set.enemies = new GameObject[3 + i % 4];
            for (int k = 0; k < set.enemies.Length; k++)
            {
                // Enemies are spaced 0.9 apart and centred on the formation: with 4 of them, (k -
                // 1.5) * 0.9 puts them at -1.35, -0.45, 0.45 and 1.35. Formations 2, 6 and 10 are
                // drawn as W and aim at the player; all others are drawn as V and move forward.
                var enemy = set.enemies[k] = Make("Enemy", (k - (set.enemies.Length - 1) / 2f) * 0.9f, 0, i % 4 == 2 ? "W" : "V", 0.3f, "Enemy", formations[i].transform);
                // An inactive child does not run, even inside a running copy, until it is
                // activated.
                enemy.SetActive(false);
                var dead = enemy.AddComponent<EnemyDead>();
                // Instantiate remaps only references that point inside the copied hierarchy, so in
                // each copy this still points at the explosion prefab itself.
                dead.explosion = explosion;
                dead.score = 100;
                enemy.AddComponent<DestroyIfItBecomesInvisible>();
                var fire = enemy.AddComponent<EnemyShot>();
                fire.shot = enemyShot;
                fire.baseDuration = 2;
                fire.baseShotRate = 0.5f;
                if (i % 4 == 2) enemy.AddComponent<AimPlayer>().speed = 2;
                else enemy.AddComponent<MoveForward>().speed = 1.5f;
            }
        }
        for (int type = 0; type < 3; type++)
        {
            // Carriers start at y 8, further above the view's top edge of 5 than the formations at
            // 6.
            var carrier = formations[13 + type] = Make("Carrier" + type, 0, 8).MakePrefab();
            var carry = carrier.AddComponent<CarryBossEnemies>();
            carry.type = type;
            carry.speed = 2;
            carry.Goal = 2.5f;
            // A type 2 carrier brings a single boss; types 0 and 1 bring three.
            carry.enemies = new GameObject[type == 2 ? 1 : 3];
            for (int k = 0; k < carry.enemies.Length; k++)
            {
                // Boss 0 sits at the centre and bosses 1 and 2 at -1.6 and 1.6. A radius of 0
                // gives the boss no collider of its own, unlike its cores.
                var boss = carry.enemies[k] = Make("Boss", k == 0 ? 0 : k == 1 ? -1.6f : 1.6f, 0, "M", 0, "Untagged", carrier.transform);
                boss.SetActive(false);
                boss.AddComponent<Rotate>().rotateSpeed = 30;
                var cores = boss.AddComponent<DestroyIfCoresAreDestroyed>();
                cores.explosion = explosion;
                cores.score = 1000;
                cores.item = type == 0 ? new[] { items[0] } : items; // with more than one, the second is dropped
                // Bosses of type 0, 1 and 2 get 2, 3 and 4 cores.
                cores.cores = new GameObject[2 + type];
                for (int c = 0; c < cores.cores.Length; c++)
                {
                    // Cores are spread evenly on a circle of radius 0.6. With 4 cores the angles
                    // are 0, π/2, π and 3π/2, which places them at about (0.6, 0), (0, 0.6),
                    // (-0.6, 0) and (0, -0.6).
                    var angle = 2 * System.MathF.PI * c / cores.cores.Length;
                    var core = cores.cores[c] = Make("Core", 0.6f * System.MathF.Cos(angle), 0.6f * System.MathF.Sin(angle), "@", 0.25f, "Enemy", boss.transform);
                    var dead = core.AddComponent<EnemyDead>();
                    // Links each core to the boss that holds it.
                    dead.parent = boss;
                    dead.explosion = explosion;
                    dead.score = 200;
                }
            }
        }

        var gameController = new GameObject("GameController") { tag = "GameController" };
        var ui = gameController.AddComponent<UIManager>();
        // The chained assignments start each counter at its maximum: 5 shots and a barrier power
        // of 3.
        ui.shotNumMax = ui.shotNum = 5;
        ui.barrierPowerMax = ui.barrierPower = 3;
        ui.difficultyLevel = 1;
        ui.baseScore = 1000;
        ui.baseEnemyNum = 4;
        ui.baseEnemyShotNum = 3;
        ui.scoreValue = scoreValue;
        ui.canvas = canvas;
        ui.mainCamera = camera.gameObject;
        ui.scoreUI = Label("Score", canvas, "SCORE:0000000");
        ui.highScoreUI = Label("HighScore", canvas, "");
        ui.shotUI = Label("Shot", canvas, "");
        ui.barrierUI = Label("Barrier", canvas, "");
        ui.titleUI = Label("Title", canvas, "infinityShooter");
        ui.messageUI = Label("Message", canvas, "Press Any Key");
        // LevelManager receives all 16 prefabs, formations and carriers alike.
        gameController.AddComponent<LevelManager>().formations = formations;

        // The fighter is a scene object rather than a prefab, so it runs from the start, 3.5 below
        // the centre.
        var fighter = Make("Fighter", 0, -3.5f, "A", 0.25f, "Player");
        // The barrier is a child placed at the fighter's own position, and it starts inactive.
        var barrier = Make("Barrier", 0, 0, "O", 0.4f, "Untagged", fighter.transform);
        barrier.SetActive(false);
        var player = fighter.AddComponent<PlayerController>();
        player.fighter = fighter;
        player.barrier = barrier;
        player.shot = shot;
        player.playerExplosion = playerExplosion;
        player.speed = 4;
        // Compare these limits with the view's half-width of 3 and half-height of 5 set by the
        // camera above.
        player.hlimit = 2.7f;
        player.vlimit = 4;
        player.shotRadius = 0.6f;
        player.shotInterval = 0.2f;
        player.barrierLag = 0.3f;
        player.barrierRecoverRate = 0.5f;
    }
}
