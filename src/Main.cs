using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: hands the player the scenes and prefabs, opens StartScene and plays the commands
/// read from standard input.
/// </summary>
public static class Program {
    public static void Boot() {
        Player.Start(new Dictionary<string, Action> {
            { "StartScene", Scenes.StartScene },
            { "GameScene", Scenes.GameScene }
        }, new Dictionary<string, Func<GameObject>> {
            { "Prefabs/stone", Scenes.StonePrefab },
            { "Prefabs/Wordgroup Button", Scenes.WordgroupButtonPrefab }
        }, "StartScene");
    }

    public static void Main() {
        Boot();
        Player.Run(Console.In, Console.Out);
    }
}
