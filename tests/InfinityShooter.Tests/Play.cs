using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the Main scene as the start builds it, and presses keys as the start does.
static class Play
{
    /// <summary>
    /// The scene is registered before any test can load it.
    /// </summary>
    static Play() => SceneManager.Register("Main", MainScene.Build);

    public static UIManager Load()
    {
        // Input is static, so keys held at the end of an earlier test would otherwise stay held.
        foreach (var key in Enum.GetValues<KeyCode>()) Input.Release(key);
        // A fixed seed gives the same formations on every run.
        Random.InitState(1);
        SceneManager.LoadScene("Main");
        // This one frame builds the pending scene and runs Start.
        Engine.Step();
        return GameObject.FindWithTag("GameController").GetComponent<UIManager>();
    }

    /// <summary>
    /// Time is counted from the current frame, so the call plays the given seconds from now.
    /// </summary>
    public static void For(float seconds) => Engine.RunUntil(Time.frameCount * Time.deltaTime + seconds);

    /// <summary>
    /// Pressing on one frame and releasing on the next gives the game both a down frame and an up
    /// frame.
    /// </summary>
    public static void Hold(KeyCode key)
    {
        Input.Press(key);
        Engine.Step();
        Input.Release(key);
        Engine.Step();
    }

    // Any key, then the prompt to shoot.
    public static UIManager Start()
    {
        var ui = Load();
        Hold(KeyCode.Return);
        For(1.1f);
        return ui;
    }

    public static GameObject Fighter => GameObject.FindWithTag("Player");

    // Steers the fighter with the arrow keys towards x, for a frame at least.
    public static void MoveTo(float x)
    {
        var right = Fighter.transform.position.x < x;
        var key = right ? KeyCode.RightArrow : KeyCode.LeftArrow;
        Input.Press(key);
        // The loop steps at least one frame and stops within 0.03 of x, or at the 2.7 limit where
        // the fighter can go no further.
        do Engine.Step();
        while (Fighter && Math.Abs(Fighter.transform.position.x) < 2.7f && (right ? Fighter.transform.position.x < x - 0.03f : Fighter.transform.position.x > x + 0.03f));
        Input.Release(key);
    }

    // Steps frames until the condition holds, for at most the given seconds.
    public static bool Until(Func<bool> condition, float seconds = 30)
    {
        // Returns false if the condition still fails once the time is up.
        for (var end = Time.time + seconds; !condition() && Time.time < end;) Engine.Step();
        return condition();
    }

    // Plays as a player would until the condition holds: steps aside from enemy shots, bounced shots (they grow)
    // and enemies close above, else goes under the lowest enemy in view and fires.
    public static bool Fight(Func<bool> condition, float seconds = 60)
    {
        for (var end = Time.time + seconds; Fighter && !condition() && Time.time < end;)
        {
            var me = Fighter.transform.position;
            var threat = new[] { "EnemyShot", "Shot", "Enemy" }.SelectMany(GameObject.FindGameObjectsWithTag).FirstOrDefault(g =>
                Math.Abs(g.transform.position.x - me.x) < 0.9f && g.transform.position.y - me.y is > -0.5f and var dy
                && dy < (g.CompareTag("Enemy") ? 1.5f : 4) && !(g.CompareTag("Shot") && g.transform.localScale.x == 1));
            var target = GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.transform.position.y < 4.5f).OrderBy(e => e.transform.position.y).FirstOrDefault();
            // The fighter steps one unit away from the threat. Beyond |x| 2.2 the direction flips,
            // so it moves inwards instead of pressing against the edge.
            var goal = threat ? me.x + ((me.x > threat.transform.position.x) == Math.Abs(me.x) < 2.2f ? 1 : -1) : target ? target.transform.position.x : me.x;
            Input.Release(KeyCode.LeftArrow);
            Input.Release(KeyCode.RightArrow);
            if (Math.Abs(goal - me.x) > 0.05f) Input.Press(goal > me.x ? KeyCode.RightArrow : KeyCode.LeftArrow);
            // Fire is toggled each frame, because a shot needs a release between presses.
            if (Input.GetKey(KeyCode.LeftControl)) Input.Release(KeyCode.LeftControl);
            else if (target && !threat && Math.Abs(goal - me.x) <= 0.05f) Input.Press(KeyCode.LeftControl);
            Engine.Step();
        }
        return condition();
    }
}
