using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the Main scene as the start builds it, and presses keys as the start does.
static class Play
{
    static Play() => SceneManager.Register("Main", MainScene.Build);

    public static UIManager Load()
    {
        foreach (var key in Enum.GetValues<KeyCode>()) Input.Release(key);
        SceneManager.LoadScene("Main");
        Engine.Step();
        return GameObject.FindWithTag("GameController").GetComponent<UIManager>();
    }

    public static void For(float seconds) => Engine.RunUntil(Time.frameCount * Time.deltaTime + seconds);

    public static void Hold(KeyCode key, float seconds = 0)
    {
        Input.Press(key);
        Engine.Step();
        For(seconds);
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

    // Steers the fighter with the arrow keys to x.
    public static void MoveTo(float x)
    {
        var right = Fighter.transform.position.x < x;
        var key = right ? KeyCode.RightArrow : KeyCode.LeftArrow;
        Input.Press(key);
        while (Fighter && (right ? Fighter.transform.position.x < x - 0.03f : Fighter.transform.position.x > x + 0.03f)) Engine.Step();
        Input.Release(key);
    }
}
