using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the boss fight. It builds the scene, then runs frames of
/// 20 ms: P walks into the boss's reach and strikes at intervals, and each decision of the boss and
/// each event raised is printed, until the boss is defeated or two minutes pass.
/// Usage: dotnet run --project example [-- seed]
/// </summary>
public static class Program
{
    static readonly string[] actions = { "wait", "attack", "flee", "move toward", "block", "double dash", "feint", "blast", "wave" };
    /// <summary>What the last run saw: the actions the boss chose, and whether it was defeated.</summary>
    public static readonly HashSet<string> used = new HashSet<string>();
    public static bool defeated;

    public static int Main(string[] args)
    {
        int seed = args.Length > 0 ? int.Parse(args[0]) : 3;
        Host.Reset();
        Host.logToConsole = false;
        UnityEngine.Random.InitState(seed);
        BossFightScene scene = BossFightScene.Build();
        defeated = false;
        used.Clear();
        BossFightScene.Listen(scene.stunEvent, () => Print("event: player stunned (the boss blocked)"));
        BossFightScene.Listen(scene.feintUsed, () => Print("event: feint used"));
        BossFightScene.Listen(scene.feintEnded, () => Print("event: feint ended"));
        BossFightScene.Listen(scene.deathEvent, () => { Print("event: boss defeated"); defeated = true; });

        string lastStat = "";
        double nextStrike = 0;
        Transform p = scene.player.transform, boss = scene.boss.transform;
        Console.WriteLine("Boss fight, seed " + seed);
        while (!defeated && Host.time < 120)
        {
            Vector3 toBoss = boss.position - p.position;
            // P's controller: walk toward the boss, strike at it every 0.5 s when within reach.
            scene.player.body.velocity = toBoss.magnitude > 1.8f ? (Vector2)(toBoss.normalized * 4f) : Vector2.zero;
            if (toBoss.magnitude < 2.4f && Host.time >= nextStrike && !scene.boss.Disabled)
            {
                scene.player.attaqueHitBox.transform.position = p.position + toBoss.normalized;
                scene.player.Attack();
                nextStrike = Host.time + 0.5;
            }
            Host.Step(0.02f);
            if (scene.boss.stat.text != lastStat)
            {
                lastStat = scene.boss.stat.text;
                string action = Decision(lastStat);
                used.Add(action);
                Print("decision: " + action + "  (pressure " + scene.boss.Pressure + ", " + Line(lastStat, " Colère") + ")");
            }
        }
        Console.WriteLine(defeated ? "The boss is defeated." : "Time is up: the boss still stands.");
        Console.WriteLine("Actions used: " + string.Join(", ", used));
        return defeated ? 0 : 1;
    }

    static void Print(string text)
    {
        Console.WriteLine(Host.time.ToString("00.00") + "s  " + text);
    }

    static string Line(string stat, string label)
    {
        foreach (string line in stat.Split('\n'))
        {
            if (line.StartsWith(label)) return line.Trim();
        }
        return "";
    }

    /// <summary>
    /// The stat text lists the utilities (attack, wait, move, flee, block, dd, feint, blast, wave);
    /// the decision is the greatest, a later action winning a tie, as ChooseAction weighs them.
    /// </summary>
    static string Decision(string stat)
    {
        string[] lines = stat.Split('\n');
        int[] order = { 1, 0, 3, 2, 4, 5, 6, 7, 8 };
        float[] utilities = new float[9];
        for (int i = 0; i < 9; i++)
        {
            utilities[order[i]] = float.Parse(lines[i].Substring(lines[i].LastIndexOf(' ') + 1));
        }
        int best = 0;
        float max = 0;
        for (int i = 0; i < 9; i++)
        {
            if (utilities[i] >= max)
            {
                max = utilities[i];
                best = i;
            }
        }
        return actions[best];
    }
}
