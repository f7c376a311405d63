/*
 * Plays the Main scene through the stub engine, one fact per behaviour, each from a fresh load by
 * Play.Load or Play.Start, which release every key and seed Random with 1. Frames are driven
 * either directly with Engine.Step and Input.Press/Release or through Play: Hold taps a key over
 * two frames, For runs a span of seconds, and Until and Fight step until a condition holds, Fight
 * also steering and firing. Results are read from UIManager fields, HUD texts and tagged objects,
 * and a destroyed object tests false, which many asserts rely on. Engine.Clear does not reset
 * Time, so time runs on across tests and checks are kept relative to it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test a job, each played from the start.
public class JobTests
{
    [Fact]
    public void TitleShowsTheHudAndAnyKeyStartsWithoutReloading()
    {
        var ui = Play.Load();
        // D7 pads the stored high score to seven digits, so 100 shows as 0000100.
        Assert.Equal("HIGH SCORE:" + PlayerPrefs.GetInt("HIGHSCORE", 0).ToString("D7"), ui.highScoreUI.text);
        Assert.Equal("05/05", ui.shotUI.text);
        Assert.Equal("030/030", ui.barrierUI.text);
        Assert.True(ui.titleUI.gameObject.activeSelf);
        // Hold presses Return for one frame and releases it on the next, so the key is down for
        // exactly one Step.
        Play.Hold(KeyCode.Return);
        Assert.False(ui.titleUI.gameObject.activeSelf);
        Assert.Equal("", ui.messageUI.text);
        Play.For(1.1f);
        // The UIManager found at load still tests true, so the key press did not reload the scene,
        // unlike the Return press after game over.
        Assert.True(ui);
        Assert.Equal("Press Space/Fire Button to Shot", ui.messageUI.text);
    }

    [Fact]
    public void ArrowsMoveTheFighterAtItsSpeedUpToItsLimits()
    {
        Play.Load();
        var fighter = Play.Fighter.transform;
        var start = fighter.position;
        Input.Press(KeyCode.RightArrow);
        Input.Press(KeyCode.UpArrow);
        Engine.Step();
        // Right and Up together give a diagonal, yet the distance after one frame is expected to
        // be 4 × 1/60 ≈ 0.0667, the speed itself, not √2 times it.
        Assert.Equal(4 * Time.deltaTime, (fighter.position - start).magnitude, 4);
        Play.For(3);
        // Three seconds at 4 units per second would go far past both limits, so the fighter is
        // expected to stop at x 2.7 and y 4.
        Assert.Equal((2.7f, 4f), (fighter.position.x, fighter.position.y));
    }

    [Fact]
    public void ReleasingFireSendsAShotUpThatComesBackToTheCounter()
    {
        var ui = Play.Start();
        // LeftControl is the Fire1 button in the stub's button table, and one tap is expected to
        // use one of the five shots.
        Play.Hold(KeyCode.LeftControl);
        var shot = GameObject.FindWithTag("Shot").transform;
        Assert.Equal("04/05", ui.shotUI.text);
        Assert.Equal(Play.Fighter.transform.position.x, shot.position.x);
        var y = shot.position.y;
        Play.Hold(KeyCode.LeftAlt);
        Assert.True(shot.position.y > y);
        // A Fire2 tap is expected to add no second shot, while the first keeps rising.
        Assert.Single(GameObject.FindGameObjectsWithTag("Shot"));
        Play.For(1.5f);
        Assert.False(shot);
        Assert.Equal("05/05", ui.shotUI.text);
        // With the shot count forced to zero, a Fire3 tap is expected to fire nothing.
        ui.shotNum = 0;
        Play.Hold(KeyCode.LeftShift);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Shot"));
    }

    [Fact]
    public void HoldingSpaceOrFireRaisesTheBarrierThatDrainsAndRecoversAfterRelease()
    {
        var ui = Play.Start();
        var barrier = Play.Fighter.GetComponent<PlayerController>().barrier;
        Input.Press(KeyCode.Space);
        // Space is Jump, and 0.2 s is too short for the barrier to rise, while 0.7 s in all raises
        // it and drains it from 30 to 26.
        Play.For(0.2f);
        Assert.False(barrier.activeSelf);
        Play.For(0.5f);
        Assert.True(barrier.activeSelf);
        Assert.Equal("026/030", ui.barrierUI.text);
        Input.Release(KeyCode.Space);
        // A quarter second after release the barrier is down but the power has not yet started to
        // recover; one more second refills it to 30.
        Play.For(0.25f);
        Assert.False(barrier.activeSelf);
        Assert.Equal("026/030", ui.barrierUI.text);
        Play.For(1);
        Assert.Equal("030/030", ui.barrierUI.text);
        Input.Press(KeyCode.LeftShift);
        Play.For(0.7f);
        Assert.True(barrier.activeSelf);
    }

    [Fact]
    public void BackgroundScrollsWithTimeAndWraps()
    {
        Play.Load();
        Play.For(10.5f);
        var offset = GameObject.Find("Background").GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        Assert.InRange(offset.y, -1, 0);
        // For example, at Time.time 10.5, 10.5 × 0.1 = 1.05 wraps to 0.05, so the offset is
        // expected at −0.05.
        Assert.Equal(-Mathf.Repeat(Time.time * 0.1f, 1), offset.y, 4);
    }

    [Fact]
    public void FireAtThePromptBringsTheTutorialWavesThenEndlessFormations()
    {
        var ui = Play.Start();
        Play.Hold(KeyCode.LeftAlt);
        Play.For(1.1f);
        Assert.Equal(3, ui.enemyNum);
        // After the three tutorial enemies come, in order, a boss, the yellow capsule prompt,
        // three more enemies, a second boss, the purple capsule prompt and the barrier prompt,
        // then waves of up to enemyMax.
        Assert.True(Play.Fight(() => ui.bossNum == 1));
        Assert.Equal(1, ui.bossBattleNum);
        Assert.True(Play.Fight(() => ui.messageUI.text.StartsWith("Get Yellow Capsule")));
        Assert.True(Play.Fight(() => ui.enemyNum == 3));
        Assert.True(Play.Fight(() => ui.bossNum == 1));
        Assert.Equal(2, ui.bossBattleNum);
        Assert.True(Play.Fight(() => ui.messageUI.text.StartsWith("Get Purple Capsule")));
        Assert.True(Play.Until(() => ui.messageUI.text.StartsWith("Hold Space")));
        Assert.True(Play.Until(() => ui.enemyNum > 0));
        Assert.InRange(ui.enemyNum, 1, Mathf.FloorToInt(ui.enemyMax));
    }

    [Fact]
    public void EnemiesInViewFireAtTheFighterAndShotsDestroyTheirShots()
    {
        var ui = Play.Start();
        Play.Hold(KeyCode.Space);
        Assert.True(Play.Until(() => ui.enemyShotNum > 0));
        var enemyShot = GameObject.FindWithTag("EnemyShot").transform;
        var from = enemyShot.position;
        var toFighter = (Play.Fighter.transform.position - from).normalized;
        Engine.Step();
        var velocity = (enemyShot.position - from) / Time.deltaTime;
        // Enemy shots are expected to travel at 3 units per second; the dot product above sin 80°
        // ≈ 0.985 means they head within 10° of the fighter's position when fired.
        Assert.Equal(3, velocity.magnitude, 3);
        Assert.True(Vector3.Dot(velocity.normalized, toFighter) > Mathf.Sin(80 * System.MathF.PI / 180));

        // Fires where a shot going up meets it.
        for (var aimed = false; !aimed && enemyShot;)
        {
            var fighter = Play.Fighter.transform.position;
            // A shot that starts 0.6 above the fighter and rises at 8 closes on the enemy shot at
            // 8 − vy; for example, with a gap of 4.6 and vy −2, they meet after 4.0 / 10 = 0.4 s,
            // at the enemy shot's x plus 0.4 × vx.
            var meet = enemyShot.position.x + velocity.x * (enemyShot.position.y - fighter.y - 0.6f) / (8 - velocity.y);
            aimed = System.Math.Abs(meet - fighter.x) < 0.05f;
            Play.MoveTo(meet);
        }
        Play.Hold(KeyCode.LeftControl);
        var count = ui.enemyShotNum;
        Assert.True(Play.Until(() => !enemyShot, 2));
        // Destroying an enemy shot must lower the enemy shot count by one.
        Assert.Equal(count - 1, ui.enemyShotNum);

        // With a condition that never holds, Fight simply plays for 8 s, or until the fighter
        // dies, after which the count must still match the live EnemyShot objects.
        Play.Fight(() => false, 8);
        Assert.Equal(GameObject.FindGameObjectsWithTag("EnemyShot").Length, ui.enemyShotNum);
        Assert.InRange(ui.enemyShotNum, 0, Mathf.FloorToInt(ui.enemyShotMax));
    }

    [Fact]
    public void AShotKillsAnEnemyBouncesAndScores()
    {
        PlayerPrefs.SetInt("HIGHSCORE", 0);
        var ui = Play.Start();
        Play.Hold(KeyCode.Space);
        Assert.True(Play.Fight(() => ui.gameScore > 0));
        // A shot that has hit an enemy grows and gets a rate of 0, and on the next frame it is
        // expected to move down.
        var shot = GameObject.FindGameObjectsWithTag("Shot").Single(s => s.transform.localScale.x > 1).transform;
        Assert.Equal(0, shot.GetComponent<ShotController>().rate);
        var y = shot.position.y;
        Engine.Step();
        Assert.True(shot.position.y < y);
        Assert.Equal(("SCORE:0000100", "HIGH SCORE:0000100"), (ui.scoreUI.text, ui.highScoreUI.text));
        Assert.Equal(1.1f, ui.difficultyLevel, 4);
        // A level of 1.1 gives 4 × √(1.1 × 2) = 4 × √2.2 ≈ 5.933 enemies at most.
        Assert.Equal(4 * Mathf.Sqrt(2.2f), ui.enemyMax, 4);
        var value = GameObject.Find("ScoreValue(Clone)");
        var text = value.GetComponent<Text>();
        Assert.Equal("100", text.text);
        y = value.transform.localPosition.y;
        Play.For(1);
        Assert.True(value.transform.localPosition.y > y);
        // One second in, the score label has risen and is partly faded; within the next four
        // seconds it must be gone.
        Assert.InRange(text.color.a, 0.01f, 0.99f);
        var explosion = GameObject.Find("Explosion(Clone)");
        Play.For(4);
        Assert.False(value);
        Assert.True(Play.Until(() => !explosion, 1));
    }

    [Fact]
    public void ShootingAllCoresOfABossDestroysItAndDropsItsCapsule()
    {
        var ui = Play.Start();
        Play.Hold(KeyCode.Space);
        Assert.True(Play.Fight(() => ui.bossNum == 1));
        var carrier = GameObject.Find("Carrier0(Clone)");
        var bosses = carrier.GetComponent<CarryBossEnemies>().enemies;
        // The first carrier holds three boss slots, of which only the first is live at this score.
        Assert.Equal(new[] { true, false, false }, bosses.Select(b => (bool)b));
        var boss = bosses[0].transform;
        Assert.True(Play.Until(() => !carrier));
        // Once the carrier is gone, the boss must stand alone at y 2.5 and start turning on the
        // next frame.
        Assert.Equal((null, 2.5f), (boss.parent, boss.position.y));
        var turned = boss.rotation;
        Engine.Step();
        Assert.NotEqual(turned, boss.rotation);
        var score = ui.gameScore;
        Assert.True(Play.Fight(() => !boss));
        Assert.Equal(0, ui.bossNum);
        // Destroying the boss must give at least 1400 points and leave an explosion at its height,
        // along with an Item0 capsule.
        Assert.True(ui.gameScore >= score + 1400);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Explosion(Clone)" && g.transform.position.y == 2.5f);
        Assert.True(GameObject.FindWithTag("Item0"));
    }

    [Fact]
    public void CapsulesSwayDownAndRaiseShotsOrBarrier()
    {
        var ui = Play.Start();
        Play.Hold(KeyCode.Space);
        foreach (var (tag, taken) in new[] { ("Item0", "Shot +1"), ("Item1", "Barrier +5") })
        {
            Assert.True(Play.Fight(() => GameObject.FindWithTag(tag)));
            var capsule = GameObject.FindWithTag(tag).transform;
            var (shots, barrier, start) = (ui.shotNumMax, ui.barrierPowerMax, capsule.position);
            Play.For(0.5f);
            // Within half a second the capsule must have fallen and moved sideways, and the
            // fighter then follows it until it is taken.
            Assert.True(capsule.position.y < start.y && capsule.position.x != start.x);
            while (capsule) Play.MoveTo(capsule.position.x);
            Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "ScoreValue(Clone)" && g.GetComponent<Text>().text == taken);
            // Item0 raises the shot maximum by one and Item1 raises the barrier maximum by 0.5,
            // with its label reading "Barrier +5".
            Assert.Equal(tag == "Item0" ? (shots + 1, barrier) : (shots, barrier + 0.5f), (ui.shotNumMax, ui.barrierPowerMax));
        }
    }

    [Fact]
    public void GameOverSavesTheHighScoreAndEnterRetries()
    {
        // PlayerPrefs keeps its values in a static dictionary read once, so deleting the file only
        // makes sure the later read sees what game over wrote.
        File.Delete("PlayerPrefs.txt");
        var ui = Play.Start();
        Play.Hold(KeyCode.Space);
        Assert.True(Play.Fight(() => ui.gameScore > 0));
        Assert.True(Play.Until(() => !Play.Fighter));
        Assert.Equal("Game Over\nPress Enter to Retry", ui.messageUI.text);
        Assert.True(GameObject.Find("PlayerExplosion(Clone)"));
        // Trim drops the newline that WriteAllLines adds, leaving the single HIGHSCORE line.
        Assert.Equal("HIGHSCORE=" + ui.highScore, File.ReadAllText("PlayerPrefs.txt").Trim());
        Play.Hold(KeyCode.Return);
        // This time Return reloads the scene, so the old UIManager is destroyed and the new one
        // shows the saved high score.
        Assert.False(ui);
        var again = GameObject.FindWithTag("GameController").GetComponent<UIManager>();
        Assert.Equal("HIGH SCORE:" + ui.highScore.ToString("D7"), again.highScoreUI.text);
    }
}
