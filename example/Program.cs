using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity engine's part: loads a scene, then reads one command a line from standard input
/// and runs a frame after each, until the input ends or the game quits.
/// </summary>
public static class Program
{
    const float FrameTime = 1 / 50f;

    const string Usage = "commands: tap N | key Escape | click METHOD [N] | type TEXT | wait SECONDS | show";

    public static void Main(string[] args)
    {
        Application.platform = RuntimePlatform.Android;
        Start(args.Length > 0 ? args[0] : "scene_Menu");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start(string scene)
    {
        Scenes.Load(scene);
        Frame();
    }

    // A level load asked for in a frame takes effect at its end; Start runs in the new scene's first frame.
    public static void Frame()
    {
        Engine.Frame(FrameTime);
        while (Engine.PendingLevel != null && !Engine.QuitRequested)
        {
            Scenes.Load(Engine.PendingLevel);
            Engine.Frame(FrameTime);
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1] : "";
        int number;
        float seconds;
        KeyCode key;
        if (words[0] == "tap" && int.TryParse(arg, out number))
            Engine.Tap(Scenes.Position(number));
        else if (words[0] == "key" && Enum.TryParse(arg, out key))
            Engine.PressKey(key);
        else if (words[0] == "click" && Scenes.Script != null)
            Click(arg.Split(' '));
        else if (words[0] == "type" && Scenes.Script is CS_Gameover)
            ((CS_Gameover)Scenes.Script).inputName.text = arg;
        else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            // The last of these frames is the one that runs after every command.
            for (int i = 1; i < Math.Round(seconds / FrameTime); i++)
                Frame();
        }
        else if (words[0] == "show")
            Show();
        else
        {
            Console.WriteLine(Usage);
            return;
        }
        Frame();
    }

    // A UI button press calls that public method of the scene's script; OnClickTile N passes "piece N".
    static void Click(string[] words)
    {
        MethodInfo method = Scenes.Script.GetType().GetMethod(words[0]);
        int number;
        if (method == null)
            Console.WriteLine(Usage);
        else
            Engine.Call(method, Scenes.Script, words.Length > 1 && int.TryParse(words[1], out number) ? new object[] { Scenes.Pieces[number - 1] } : null);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Scenes.Current);
        foreach (GameObject obj in Scenes.Wired.Where(o => o.GetComponent<Text>() != null))
            Console.WriteLine(obj.name + ": " + obj.GetComponent<Text>().text);
        Console.WriteLine("active: " + string.Join(" ", Scenes.Wired.Where(o => o.activeSelf).Select(o => o.name)));
        Console.WriteLine("hidden: " + string.Join(" ", Scenes.Wired.Where(o => !o.activeSelf).Select(o => o.name)));
        foreach (GameObject piece in Scenes.Pieces)
        {
            CS_Piece p = piece.GetComponent<CS_Piece>();
            Console.WriteLine(piece.name + ": shapeType " + p.shapeType + ", shapeColor " + p.shapeColor + ", backColor " + p.backColor + ", shapeCount " + p.shapeCount
                + (piece.GetComponent<Image>().color.Equals(Color.white) ? "" : ", selected") + (piece.activeSelf ? "" : ", hidden"));
        }
        Console.WriteLine("prefs: " + string.Join(", ", Engine.Prefs.Select(kv => kv.Key + "=" + kv.Value)));
    }
}
