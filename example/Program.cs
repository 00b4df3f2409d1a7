using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the scenes, loads Menu, and turns typed commands into the presses,
/// keys, tilt and frames that a device would give, until quit or the end of input. A click or a
/// load is followed by one frame, as on a device, where the screen keeps running.
/// </summary>
public static class Program
{
    static readonly Dictionary<string, int> arguments = new Dictionary<string, int>
    {
        { "click", 2 }, { "key", 2 }, { "tilt", 2 }, { "drag", 4 }, { "run", 1 }, { "level", 1 }, { "load", 1 }, { "show", 0 }
    };

    public static void Main(string[] args)
    {
        PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "playerprefs.txt";
        Scenes.Register();
        Application.LoadLevel("Menu");
        Engine.Step(1);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            List<string> words = new List<string>();
            foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
                words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
            int count;
            if (words.Count == 0)
                continue;
            if (!arguments.TryGetValue(words[0], out count) || words.Count - 1 < count)
                Console.WriteLine("Unknown command or missing arguments: " + line);
            else
            {
                try
                {
                    Run(words);
                }
                catch (FormatException)
                {
                    Console.WriteLine("Not a number in: " + line);
                }
            }
        }
        PlayerPrefs.Save();
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Run(List<string> w)
    {
        switch (w[0])
        {
            case "click":
                GameObject target = Engine.Find(w[1]);
                if (target == null)
                    Console.WriteLine("No object named " + w[1]);
                else
                {
                    target.SendMessage(w[2], w.Count > 3 ? w[3] : null);
                    Engine.Step(1);
                }
                break;
            case "key":
                Input.SetKey(w[1], true);
                Engine.Step((int)Number(w[2]));
                Input.SetKey(w[1], false);
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(w[1]), 0, 0);
                Engine.Step((int)Number(w[2]));
                Input.acceleration = new Vector3(0, 0, 0);
                break;
            case "drag":
                Vector3 from = new Vector3(Number(w[1]), Number(w[2]), 0), to = new Vector3(Number(w[3]), Number(w[4]), 0);
                Input.mousePosition = from;
                Input.SetMouseButton(true);
                for (int i = 0; i <= 5; i++)
                {
                    Engine.Step(1);
                    Input.mousePosition = Vector3.Lerp(from, to, (i + 1) / 5f);
                }
                Input.SetMouseButton(false);
                Engine.Step(1);
                break;
            case "run":
                Engine.Step((int)Number(w[1]));
                break;
            case "level":
                MApplication.CurrentLevel = (int)Number(w[1]);
                break;
            case "load":
                Application.LoadLevel(w[1]);
                Engine.Step(1);
                break;
            case "show":
                if (w.Count > 1)
                    Show(w[1]);
                else
                    foreach (GameObject o in Engine.Objects)
                    {
                        Text t = o.GetComponent<Text>();
                        if (t != null && t.enabled && o.activeInHierarchy)
                            Console.WriteLine(Engine.Path(o) + ": " + t.text);
                    }
                break;
        }
    }

    static void Show(string name)
    {
        GameObject o = Engine.Find(name);
        if (o == null)
        {
            Console.WriteLine("No object named " + name);
            return;
        }
        Console.WriteLine(Engine.Path(o) + ": active " + o.activeInHierarchy + ", position " + o.transform.position + ", rotation " + o.transform.rotation.eulerAngles);
        Renderer r = o.GetComponent<Renderer>();
        if (r != null)
            Console.WriteLine("  renderer: enabled " + r.enabled + ", material: " + r.material);
        Text t = o.GetComponent<Text>();
        if (t != null)
            Console.WriteLine("  text: \"" + t.text + "\", colour " + t.color);
        Image i = o.GetComponent<Image>();
        if (i != null)
            Console.WriteLine("  image: colour " + i.color + ", fillAmount " + i.fillAmount);
        AudioSource a = o.GetComponent<AudioSource>();
        if (a != null)
            Console.WriteLine("  audio: playing " + a.isPlaying + ", volume " + a.volume);
    }
}
