// The example: does the engine's part. It builds the main scene, loads it, then reads commands, one a
// line: a button's name clicks it, "wait S" steps S seconds of frames. After the load and after each
// command it prints what changed: texts, objects shown or hidden, sounds asked of each AudioSource.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static readonly Dictionary<object, string> seen = new Dictionary<object, string>();
    static readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();

    public static void Main(string[] args)
    {
        // 1 is Korean, anything else Chinese.
        int languageNum;
        int.TryParse(args.FirstOrDefault(), out languageNum);
        MainScene.Build(languageNum);
        PrintChanges(false);
        Engine.Load();
        PrintChanges(true);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds;
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Engine.Step(seconds);
            }
            else
            {
                Console.WriteLine(MainScene.Click(words[0]) ?? "clicked " + words[0]);
            }
            PrintChanges(true);
        }
    }

    static void PrintChanges(bool print)
    {
        foreach (GameObject o in Engine.objects.Where(o => o).ToList())
        {
            Note(o, o.activeSelf ? "shown" : "hidden", o.name + " ", print);
            Text text = o.GetComponent<Text>();
            if (text != null)
            {
                Note(text, text.text.Replace("\n", " / "), o.name + ": ", print);
            }
            AudioSource source = o.GetComponent<AudioSource>();
            if (source != null)
            {
                int count;
                heard.TryGetValue(source, out count);
                foreach (AudioPlay play in source.played.Skip(count))
                {
                    if (print)
                    {
                        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} plays {1} after {2} s at volume {3:0.##}", o.name, play.clip.name, play.delay, play.volume));
                    }
                }
                heard[source] = source.played.Count;
            }
        }
    }

    static void Note(object key, string value, string prefix, bool print)
    {
        string old;
        if (!seen.TryGetValue(key, out old) || old != value)
        {
            if (print)
            {
                Console.WriteLine(prefix + value);
            }
            seen[key] = value;
        }
    }
}
