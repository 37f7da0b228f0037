/*
 * Builds a scene by hand for the host, one Load per scene change. Load destroys the previous scene
 * through Engine, makes a camera, and looks up the scene's script type. A scene with no script
 * gets no pieces and only logs some saved entries. For a game scene it makes the piece objects,
 * then the script object, then fills every public field of the script by reflection: tiles gets
 * the pieces' Images, array fields get elements sized from lengths, and other fields get a new
 * object holding a component of the field's type. Program and the tests read Current, Script,
 * Pieces and Wired after the load, and Position places both the pieces and the host's taps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as the scene file would: the scenes and art are not in the
/// project. Each public field of the scene's script gets an object named after it.
/// </summary>
public static class Scenes
{
    // Build index 1 is scene_Menu, which CS_Help's exit loads.
    public static readonly string[] Build = { "scene_Help", "scene_Menu", "scene_gameover", "scene_original", "scene_genius", "scene_easy", "scene_rank" };

    /// <summary>
    /// A scene missing from this map, such as scene_rank, loads with no script and no pieces.
    /// </summary>
    static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>
    {
        { "scene_Menu", typeof(CS_Menu) },
        { "scene_Help", typeof(CS_Help) },
        { "scene_gameover", typeof(CS_Gameover) },
        { "scene_original", typeof(CS_GameManager_Ori) },
        { "scene_genius", typeof(CS_GameManager) },
        { "scene_easy", typeof(CS_GameManager_easy) },
    };

    // The array lengths that the scripts index.
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int> { { "btn_hint", 6 }, { "t_correct", 12 }, { "pages", 9 } };

    public static string Current;
    public static MonoBehaviour Script;
    /// <summary>
    /// Empty outside the game scenes; piece N sits at index N - 1.
    /// </summary>
    public static GameObject[] Pieces = new GameObject[0];
    /// <summary>
    /// The objects made for the script's fields, in field order, cleared on each Load; the pieces
    /// are not in it.
    /// </summary>
    public static readonly List<GameObject> Wired = new List<GameObject>();

    public static void Load(string name)
    {
        // Unload comes first so the old scene's objects are destroyed and its coroutines dropped
        // before any new object joins Engine.objects; it also clears PendingLevel.
        Engine.Unload();
        Engine.BuildScenes = Build;
        Current = name;
        Script = null;
        Wired.Clear();
        // Made before the script, so Camera.main finds it from the first frame.
        new GameObject("Main Camera").AddComponent<Camera>();

        Type type;
        if (!scripts.TryGetValue(name, out type))
        {
            Pieces = new GameObject[0];
            Debug.Log(name + " has no script in this project. Entry: " + string.Join(", ", new[] { "curExist", "curValue_name", "curValue_set", "curValue_score" }
                .Select(key => key + "=" + (Engine.Prefs.ContainsKey(key) ? Engine.Prefs[key] : ""))));
            return;
        }

        // The game scenes, which have tiles: 12 pieces in original, 9 in genius and easy.
        int pieceCount = type == typeof(CS_GameManager_Ori) ? 12 : type.GetField("tiles") == null ? 0 : 9;
        // The pieces join Engine.objects before the script does, and Engine.Frame follows that
        // order, so each CS_Piece starts before the script; for example genius has a tiles field
        // and gets 9 pieces, and CS_Help has none and gets 0.
        Pieces = Enumerable.Range(1, pieceCount).Select(MakePiece).ToArray();
        // AddComponent is reached by reflection because the script type is known only at run time.
        Script = (MonoBehaviour)Add(new GameObject(type.Name), type);

        // Only public fields are wired; private ones keep whatever their initialisers give.
        foreach (FieldInfo field in type.GetFields())
        {
            if (field.Name == "tiles")
            {
                field.SetValue(Script, Pieces.Select(p => p.GetComponent<Image>()).ToArray());
            }
            else if (field.FieldType.IsArray)
            {
                Type element = field.FieldType.GetElementType();
                // For example btn_hint gets six elements, btn_hint[0] to btn_hint[5]; an array not
                // listed in lengths is left empty.
                int length = lengths.ContainsKey(field.Name) ? lengths[field.Name] : 0;
                Array array = Array.CreateInstance(element, length);
                for (int i = 0; i < length; i++)
                    array.SetValue(Add(Wire(field.Name + "[" + i + "]"), element), i);
                field.SetValue(Script, array);
            }
            else
            {
                field.SetValue(Script, Add(Wire(field.Name), field.FieldType));
            }
        }
    }

    // Pieces stand on a grid of three columns, two units apart.
    public static Vector2 Position(int piece)
    {
        // For example piece 5 gives (4 % 3 * 2, 4 / 3 * 2) = (2, 2) and piece 12 gives (4, 6); at
        // two units apart, a one-unit collider box around each piece means a tap at Position(N)
        // hits only piece N.
        return new Vector2((piece - 1) % 3 * 2, (piece - 1) / 3 * 2);
    }

    static GameObject MakePiece(int number)
    {
        GameObject piece = new GameObject("piece " + number);
        piece.transform.position = Position(number);
        // Added through Add so the piece also gets an Animator, as any Image does.
        Add(piece, typeof(Image));
        piece.AddComponent<CS_Piece>();
        piece.AddComponent<Collider2D>();
        return piece;
    }

    static GameObject Wire(string name)
    {
        GameObject obj = new GameObject(name);
        // Pieces skip this, since MakePiece builds them with new GameObject, so they never appear
        // in Wired.
        Wired.Add(obj);
        return obj;
    }

    static Component Add(GameObject obj, Type type)
    {
        Component component = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(obj, null);
        // Image and Button objects also get an Animator, so GetComponent<Animator> on them finds
        // one.
        if (type == typeof(Image) || type == typeof(Button))
            obj.AddComponent<Animator>();
        return component;
    }
}
