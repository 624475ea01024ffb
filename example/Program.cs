// The start: plays the engine's part. It builds the scene, runs the player loop at the real clock's pace and
// takes one command a line from standard input: an object's name clicks it, `esc` releases the Escape key.
// After each command it lets the animations end and prints the screen.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    const float FrameLength = 1f / 60f;
    static readonly Stopwatch clock = new Stopwatch();

    public static void Main()
    {
        BlockingCollection<string> commands = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Add(line.Trim());
            }
            commands.CompleteAdding();
        });
        reader.IsBackground = true;

        Scene.Build();
        clock.Start();
        // The rating dialog appears a second after the start.
        while (Engine.time < 1.1)
        {
            Step();
        }
        Settle();
        reader.Start();
        while (Engine.running && !commands.IsCompleted)
        {
            string command;
            if (commands.TryTake(out command))
            {
                Run(command);
                Settle();
            }
            else
            {
                Step();
            }
        }
    }

    public static void Run(string command)
    {
        if (command == "esc")
        {
            Engine.ReleaseKey(KeyCode.Escape);
            return;
        }
        if (command.Length == 0)
        {
            return;
        }
        Button found = null;
        foreach (GameObject root in Engine.Roots())
        {
            found = Find(root.transform, command) ?? found;
        }
        if (found == null)
        {
            Console.WriteLine("nothing to click named \"" + command + "\"");
            return;
        }
        Click(found);
    }

    // As the engine's event system clicks: it selects the object, then runs the button's listeners.
    public static void Click(Button button)
    {
        EventSystem.current.SetSelectedGameObject(button.gameObject);
        button.onClick.Invoke();
    }

    // The last button of that name in drawing order, that is the one on top.
    static Button Find(Transform node, string name)
    {
        if (!node.gameObject.activeInHierarchy)
        {
            return null;
        }
        Button found = node.name == name ? node.GetComponent<Button>() : null;
        foreach (Transform child in node)
        {
            found = Find(child, name) ?? found;
        }
        return found;
    }

    // One frame, once the real clock has reached it.
    static void Step()
    {
        double wait = Engine.time + FrameLength - clock.Elapsed.TotalSeconds;
        if (wait > 0)
        {
            Thread.Sleep(TimeSpan.FromSeconds(wait));
        }
        Engine.Frame(FrameLength);
    }

    // Lets the animations end, for a second at most, then prints the screen.
    static void Settle()
    {
        double start = Engine.time;
        do
        {
            Step();
        }
        while (Engine.running && Engine.time - start < 1 && (Engine.time - start < 0.1 || DOTween.TotalPlayingTweens() > 0));
        if (!Engine.running)
        {
            return;
        }
        Console.WriteLine("---- screen at " + Engine.time.ToString("0.0", CultureInfo.InvariantCulture) + " s ----");
        foreach (GameObject root in Engine.Roots())
        {
            Print(root.transform);
        }
        Console.WriteLine("----");
    }

    // Each active object that shows an Image or a Text, in drawing order.
    static void Print(Transform node)
    {
        if (!node.gameObject.activeInHierarchy)
        {
            return;
        }
        Image image = node.GetComponent<Image>();
        Text text = node.GetComponent<Text>();
        string where = string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0})", node.position.x, node.position.y);
        if (image != null && image.color.a > 0f)
        {
            Console.WriteLine(string.Format("{0,-24} {1,-24} {2}", node.name, image.sprite != null ? image.sprite.name : "-", where));
        }
        if (text != null && text.color.a > 0f)
        {
            Console.WriteLine(string.Format("{0,-24} {1,-24} {2}", node.name, "\"" + text.text.Replace("\n", "\\n") + "\"", where));
        }
        foreach (Transform child in node)
        {
            Print(child);
        }
    }
}
