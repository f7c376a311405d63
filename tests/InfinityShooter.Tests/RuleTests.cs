using System.Linq;
using UnityEngine;
using Xunit;

// The rules the waves rest on.
public class RuleTests
{
    [Theory]
    [InlineData(3, 4, 3)] // SetType 0: an odd number
    [InlineData(1, 3, 2)] // SetType 1: an even number
    [InlineData(1, 1, 1)] // SetType 1: at least one
    [InlineData(2, 3, 3)] // SetType 2: as many as asked
    [InlineData(2, 9, 5)] // no more than the formation holds
    public void SetEnemyCountsBySetType(int formation, int asked, int set)
    {
        var ui = Play.Load();
        var enemySet = Object.Instantiate(ui.GetComponent<LevelManager>().formations[formation]).GetComponent<EnemySet>();
        // Setting enemies also adds them to ui.enemyNum.
        Assert.Equal(set, enemySet.setEnemy(asked));
        Assert.Equal(set, ui.enemyNum);
        var fighter = Play.Fighter.transform.position;
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        var distances = enemies.Select(e => (e.transform.position - fighter).magnitude).ToArray();
        Play.For(0.5f);
        Assert.Equal(set, enemies.Length);
        // Every enemy must be closer to the fighter after half a second.
        Assert.All(enemies.Zip(distances), e => Assert.True((e.First.transform.position - fighter).magnitude < e.Second));
    }

    [Theory]
    [InlineData(0, 5999, 1)]
    [InlineData(0, 6000, 2)]
    [InlineData(0, 12000, 3)]
    [InlineData(1, 9999, 1)]
    [InlineData(1, 10000, 2)]
    [InlineData(1, 20000, 3)]
    [InlineData(2, 20000, 1)]
    public void CarrierBringsBossesByTypeAndScore(int type, int score, int bosses)
    {
        var ui = Play.Load();
        ui.gameScore = score;
        // Formations 13 to 15 are carrier types 0 to 2.
        var carrier = Object.Instantiate(ui.GetComponent<LevelManager>().formations[13 + type]).GetComponent<CarryBossEnemies>();
        // One frame lets the carrier's Start bring its bosses.
        Engine.Step();
        Assert.Equal(bosses, ui.bossNum);
        Assert.Equal(bosses, carrier.enemies.Count(b => b && b.activeSelf));
    }

    [Theory]
    [InlineData(4999, 2, 2, null)] // not enough score for another boss
    [InlineData(5000, 2, 3, "Carrier0(Clone)")]
    [InlineData(30000, 4, 5, "Carrier1(Clone)")] // every third from the fifth
    [InlineData(30000, 6, 8, "Carrier2(Clone)")] // every seventh, which also counts the next
    public void LevelManagerPicksTheBossByBossBattleNum(int score, int before, int after, string carrier)
    {
        var ui = Play.Load();
        ui.gameScore = score;
        ui.bossBattleNum = before;
        ui.GetComponent<LevelManager>().StartCoroutine("setFormation");
        // The count is checked at once, so it must change before the coroutine's first yield.
        Assert.Equal(after, ui.bossBattleNum);
        Assert.Equal(carrier, new[] { 0, 1, 2 }.Select(t => "Carrier" + t + "(Clone)").SingleOrDefault(name => GameObject.Find(name)));
    }
}
