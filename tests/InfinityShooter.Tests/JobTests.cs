using UnityEngine;
using Xunit;

// One short test a job, each played from the start.
public class JobTests
{
    [Fact]
    public void TitleShowsTheHudAndAnyKeyStartsWithoutReloading()
    {
        var ui = Play.Load();
        Assert.Equal("HIGH SCORE:" + PlayerPrefs.GetInt("HIGHSCORE", 0).ToString("D7"), ui.highScoreUI.text);
        Assert.Equal("05/05", ui.shotUI.text);
        Assert.Equal("030/030", ui.barrierUI.text);
        Assert.True(ui.titleUI.gameObject.activeSelf);
        Play.Hold(KeyCode.Return);
        Assert.False(ui.titleUI.gameObject.activeSelf);
        Assert.Equal("", ui.messageUI.text);
        Play.For(1.1f);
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
        Assert.Equal(4 * Time.deltaTime, (fighter.position - start).magnitude, 4);
        Play.For(3);
        Assert.Equal((2.7f, 4f), (fighter.position.x, fighter.position.y));
    }

    [Fact]
    public void ReleasingFireSendsAShotUpThatComesBackToTheCounter()
    {
        var ui = Play.Start();
        Play.Hold(KeyCode.LeftControl);
        var shot = GameObject.FindWithTag("Shot").transform;
        Assert.Equal("04/05", ui.shotUI.text);
        Assert.Equal(Play.Fighter.transform.position.x, shot.position.x);
        var y = shot.position.y;
        Play.Hold(KeyCode.LeftAlt);
        Assert.True(shot.position.y > y);
        Assert.Single(GameObject.FindGameObjectsWithTag("Shot"));
        Play.For(1.5f);
        Assert.False(shot);
        Assert.Equal("05/05", ui.shotUI.text);
        ui.shotNum = 0;
        Play.Hold(KeyCode.LeftShift);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Shot"));
    }

    [Fact]
    public void HoldingSpaceRaisesTheBarrierThatDrainsAndRecoversAfterRelease()
    {
        var ui = Play.Start();
        var barrier = Play.Fighter.GetComponent<PlayerController>().barrier;
        Input.Press(KeyCode.Space);
        Play.For(0.2f);
        Assert.False(barrier.activeSelf);
        Play.For(0.5f);
        Assert.True(barrier.activeSelf);
        Assert.Equal("026/030", ui.barrierUI.text);
        Input.Release(KeyCode.Space);
        Play.For(0.25f);
        Assert.False(barrier.activeSelf);
        Assert.Equal("026/030", ui.barrierUI.text);
        Play.For(1);
        Assert.Equal("030/030", ui.barrierUI.text);
    }

    [Fact]
    public void BackgroundScrollsWithTimeAndWraps()
    {
        Play.Load();
        Play.For(10.5f);
        var offset = GameObject.Find("Background").GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        Assert.InRange(offset.y, -1, 0);
        Assert.Equal(-Mathf.Repeat(Time.time * 0.1f, 1), offset.y, 4);
    }
}
