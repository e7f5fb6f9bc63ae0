using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;

/// <summary>
/// The player's part: boots the engine stand-in, registers the scenes, and runs the typed commands
/// that stand in for touches.
///   send &lt;object&gt; &lt;method&gt; [argument]   GameObject.SendMessage, as a button wired in a scene calls
///   key &lt;name&gt;                          a key press, e.g. key Escape
///   type &lt;object&gt; &lt;text&gt;               types text into the object's active InputField, as the keyboard would
///   wait &lt;seconds&gt;                      runs that much game time
///   screen                              prints the scene, the active objects and their texts
///   quit                                stops (so does Application.Quit)
/// send, key and type then run one second of game time, so their effects show.
/// </summary>
public static class GameHost
{
    public const float StartSeconds = 8f;
    public const float AfterTouchSeconds = 1f;

    /// <summary>
    /// Starts a launch on the device's save folder and the cloud folder (the database and the
    /// servers' tables; by default one of the device's own, inside its save folder).
    /// </summary>
    public static void Boot(string dataPath, string cloudPath = null)
    {
        Directory.CreateDirectory(dataPath);
        Player.Boot(dataPath, Path.Combine(AppContext.BaseDirectory, "Resources"));
        CloudStandIn.Open(cloudPath ?? Path.Combine(dataPath, "cloud"));
        GameServerStandIn.Install();
        GameScenes.Register();
        Scenes.LoadFirst(GameScenes.First);
    }

    public static void Wait(float seconds)
    {
        Player.RunSeconds(seconds);
    }

    public static void Quit()
    {
        Player.Quit();
    }

    /// <summary>Runs one typed line; false once the player asked to stop or the game quit.</summary>
    public static bool Command(string line)
    {
        return Run(line) && !Player.Quitting;
    }

    private static bool Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        switch (words[0])
        {
            case "send":
                if (words.Length < 3)
                {
                    Console.WriteLine("usage: send <object> <method> [argument]");
                    return true;
                }
                Send(words[1], words[2], words.Length > 3 ? words[3] : null);
                Wait(AfterTouchSeconds);
                return true;
            case "key":
                KeyCode key;
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out key))
                {
                    Console.WriteLine("usage: key <name>, e.g. key Escape");
                    return true;
                }
                InputState.PressKey(key);
                Wait(AfterTouchSeconds);
                return true;
            case "type":
                string[] typed = line.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (typed.Length < 3)
                {
                    Console.WriteLine("usage: type <object> <text>");
                    return true;
                }
                Type(typed[1], typed[2]);
                Wait(AfterTouchSeconds);
                return true;
            case "wait":
                float seconds;
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine("usage: wait <seconds>");
                    return true;
                }
                Wait(seconds);
                return true;
            case "screen":
                Console.Write(Screen());
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: send <object> <method> [argument], key <name>, type <object> <text>, wait <seconds>, screen, quit");
                return true;
        }
    }

    /// <summary>SendMessage to the active object of that name (or path), as a wired button would.</summary>
    public static void Send(string objectName, string method, string argument)
    {
        GameObject target = Player.Find(objectName);
        if (target == null || !target.activeInHierarchy)
        {
            Console.WriteLine("no active object named " + objectName);
            return;
        }
        if (argument == null)
            target.SendMessage(method, SendMessageOptions.RequireReceiver);
        else
            target.SendMessage(method, argument, SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// Types text into the active InputField on the object or under it, as the on-screen keyboard
    /// would: the field's text (and its change listeners), then its end-edit listeners.
    /// </summary>
    public static void Type(string objectName, string text)
    {
        GameObject target = Player.Find(objectName);
        InputField field = target != null && target.activeInHierarchy ? target.GetComponentInChildren<InputField>() : null;
        if (field == null)
        {
            Console.WriteLine("no active input field in " + objectName);
            return;
        }
        field.text = text;
        field.onEndEdit.Invoke(field.text);
    }

    /// <summary>The active scene, then every active object with the text it shows.</summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        text.AppendLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject root in Player.Roots)
        {
            if (root.activeInHierarchy)
                Print(root.transform, 1, text);
        }
        return text.ToString();
    }

    private static void Print(Transform node, int depth, StringBuilder text)
    {
        text.Append(' ', depth * 2).Append(node.name);
        Text label = node.GetComponent<Text>();
        if (label != null && !string.IsNullOrEmpty(label.text))
            text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        InputField input = node.GetComponent<InputField>();
        if (input != null)
            text.Append(" [input \"").Append(input.text).Append("\"]");
        Toggle toggle = node.GetComponent<Toggle>();
        if (toggle != null)
            text.Append(toggle.isOn ? " [on]" : " [off]");
        Button button = node.GetComponent<Button>();
        if (button != null && !button.interactable)
            text.Append(" [disabled]");
        text.AppendLine();
        foreach (Transform child in node)
        {
            if (child.gameObject.activeInHierarchy)
                Print(child, depth + 1, text);
        }
    }
}
