using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player as Main does, on a fresh save folder and a fixed seed, and plays it as a person
/// would: presses, drags and waits.
/// </summary>
public static class Play {
    public static string SaveFolder;

    public static void Boot(string saveFolder = null) {
        SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("PLAYER_DATA_PATH", SaveFolder);
        Environment.SetEnvironmentVariable("PLAYER_SEED", "1");
        Program.Boot();
    }

    /// <summary>Opens the game, waits until play begins and returns the start domino.</summary>
    public static Domino NewGame(string saveFolder = null) {
        Boot(saveFolder);
        Player.Press("Start Button");
        Player.Wait(0.1f);
        List<Domino> dealt = Hand.handDominoes.ToList();
        Player.Wait(1.5f);
        return dealt.Single(d => !Hand.handDominoes.Contains(d));
    }

    public static DominoGame Game => GameObject.FindGameObjectWithTag("Game").GetComponent<DominoGame>();
    public static Hand Hand => Game.GetComponent<Hand>();

    public static Vector3 ScreenOf(Vector2 world) => Camera.main.WorldToScreenPoint(world);

    /// <summary>Drags a domino to a world point, turning it with R on the way, and drops it.</summary>
    public static void Drag(Domino domino, Vector2 to, int turns = 0) {
        Vector3 from = ScreenOf(domino.pos);
        Player.Down(from.x, from.y);
        Vector3 target = ScreenOf(to);
        Player.Move(target.x, target.y);
        for (int i = 0; i < turns; i++) {
            Player.Key(KeyCode.R);
            Player.Wait(0.3f);
        }
        Player.Up();
        Player.Wait(1);
    }

    /// <summary>A loose domino of the current word group, laid at a point and turned.</summary>
    public static Domino Loose(int top, int bottom, Vector2 at, Domino.PointingDir dir) {
        Domino domino = Domino.GetDomino(Game.CurrentWordgroup, top, bottom);
        domino.Rotate(dir, 0);
        domino.Move(at, 0);
        return domino;
    }

    /// <summary>The line `show` prints for an object, or null when it isn't shown.</summary>
    public static string Line(string name) {
        return Player.Show().Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + ":"));
    }

    /// <summary>What an action prints to the log.</summary>
    public static string Log(Action action) {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static void At(Vector2 expected, Vector2 actual) {
        Assert.Equal(expected.x, actual.x, 2);
        Assert.Equal(expected.y, actual.y, 2);
    }
}
