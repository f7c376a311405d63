// Does Unity's part of the host: loads the Main scene and plays it on timed keys, one a line:
// "<seconds> down <KeyCode>", "<seconds> up <KeyCode>" or "<seconds> screen".
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

SceneManager.Register("Main", MainScene.Build);
SceneManager.LoadScene("Main");
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length < 2) continue;
    Engine.RunUntil(float.Parse(words[0], CultureInfo.InvariantCulture));
    if (words[1] == "screen") Console.Write(Engine.Screen());
    else if (words[1] == "down") Input.Press(Enum.Parse<KeyCode>(words[2]));
    else Input.Release(Enum.Parse<KeyCode>(words[2]));
}
