using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scripts as the example joins them, from cleared PlayerPrefs on an Android phone.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Engine.Log.Clear();
        Engine.QuitRequested = false;
        Application.platform = RuntimePlatform.Android;
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    // Loads a game scene and waits for the reveal; deals again while the board has no set, which
    // genius allows.
    protected static void StartGame(string scene)
    {
        for (int i = 0; i < 100 && (i == 0 || Sets().Count == 0); i++)
        {
            Program.Start(scene);
            Run("wait 0.6");
        }
    }

    protected static GameObject Wired(string name)
    {
        return Scenes.Wired.Single(o => o.name == name);
    }

    protected static string Text(string name)
    {
        return Wired(name).GetComponent<Text>().text;
    }

    protected static int Score { get { return int.Parse(Text("t_Score")); } }

    protected static int Clock
    {
        get
        {
            string[] time = Text("t_Time").Split(':');
            return int.Parse(time[0]) * 60 + int.Parse(time[1]);
        }
    }

    // Runs frames until the clock has just ticked to that time, or to its next second.
    protected static void SyncClock(string time = null)
    {
        string start = Text("t_Time");
        for (int i = 0; i < 20000 && (time == null ? Text("t_Time") == start : Text("t_Time") != time); i++)
            Program.Frame();
    }

    protected static bool Selected(int piece)
    {
        return !Scenes.Pieces[piece - 1].GetComponent<Image>().color.Equals(Color.white);
    }

    protected static bool Reported(int achievement)
    {
        return Engine.Log.Contains("Social.ReportProgress " + achievement + " 100");
    }

    protected static string[] Board()
    {
        return Scenes.Pieces.Select(o => o.GetComponent<CS_Piece>())
            .Select(p => p.shapeType + " " + p.shapeColor + " " + p.backColor + " " + p.shapeCount).ToArray();
    }

    static bool IsSet(int[] t)
    {
        CS_Piece[] p = t.Select(n => Scenes.Pieces[n - 1].GetComponent<CS_Piece>()).ToArray();
        return new[] { p.Select(x => x.shapeType), p.Select(x => x.shapeColor), p.Select(x => x.backColor), p.Select(x => x.shapeCount) }
            .All(values => values.Distinct().Count() != 2);
    }

    static IEnumerable<int[]> Triples()
    {
        int n = Scenes.Pieces.Length;
        for (int a = 1; a <= n; a++)
            for (int b = a + 1; b <= n; b++)
                for (int c = b + 1; c <= n; c++)
                    yield return new[] { a, b, c };
    }

    // The board's sets: each attribute all the same or all different.
    protected static List<int[]> Sets()
    {
        return Triples().Where(IsSet).ToList();
    }

    // The sets that genius mode has not listed as found in this deal.
    protected static List<int[]> SetsLeft()
    {
        return Sets().Where(t => !Scenes.Wired.Any(o => o.name.StartsWith("t_correct") && o.GetComponent<Text>().text == string.Concat(t))).ToList();
    }

    protected static int[] NonSet()
    {
        return Triples().First(t => !IsSet(t));
    }

    protected static void Tap(int[] pieces)
    {
        foreach (int piece in pieces)
            Program.Run("tap " + piece);
    }

    // Taps a set not found yet and waits for its result and the reveal of a new deal; in genius
    // with every set found, claims completion instead.
    protected static void FindSet()
    {
        if (SetsLeft().Count == 0)
            Run("click OnClickComplete");
        else
            Tap(SetsLeft()[0]);
        Run("wait 2");
    }

    protected static void PickWrong()
    {
        Tap(NonSet());
        Run("wait 2");
    }
}
