using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One engine world per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    /// <summary>A new player: nothing saved, the title loaded, then LEVEL if given.</summary>
    public static void Start(string level = null)
    {
        PlayerPrefs.DeleteAll();
        Host.Boot();
        if (level != null) World.Load(level);
    }

    public static void Save(params (string key, int value)[] values)
    {
        foreach (var (key, value) in values) PlayerPrefs.SetInt(key, value);
    }

    /// <summary>A new battle, past the countdown, with an enemy waiting.</summary>
    public static void Battle()
    {
        Start("_Main");
        Host.Wait(3.2);
    }

    /// <summary>Runs frames until CONDITION holds, at most MAX seconds.</summary>
    public static void Until(Func<bool> condition, double max = 12)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < max * 60, "waited too long");
            World.Frame();
        }
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Find<Text>(name).text;
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static Animator Animator(string name) => Find<Animator>(name);
    public static EnemyManagerSCR Enemy => Find<EnemyManagerSCR>("EnemyManager");
    public static HeroSCR Hero => GameObject.FindWithTag("Hero")?.GetComponent<HeroSCR>();
    public static TimerSCR Timer => Find<TimerSCR>("Timer");

    /// <summary>Presses the attack that wins (0), loses (1) or draws (2) against the enemy's.</summary>
    public static void Attack(int outcome) => Assert.True(Host.Press("Attack" + (Enemy.m_AttackID + 2 - outcome) % 3));

    public static string Output(Action action)
    {
        var before = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(before); }
        return writer.ToString();
    }
}
