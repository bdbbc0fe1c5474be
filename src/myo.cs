using System.IO;

/// <summary>
/// Chinese text from translateCN.txt, shipped beside the program: one entry a line, the English, a
/// tab, the Chinese, with "[n]" for a newline.
/// </summary>
public static class myo
{
    private static Dictionary<string, string> translateCN;

    public static string GettranslateCN(string english)
    {
        if (translateCN == null)
        {
            translateCN = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "translateCN.txt")))
            {
                string[] pair = line.Replace("[n]", "\n").Split('\t');
                translateCN[pair[0]] = pair[1];
            }
        }

        // Text with no entry stays English.
        string chinese;
        return translateCN.TryGetValue(english, out chinese) ? chinese : english;
    }

    public static void otfile(string fileName, string text)
    {
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, fileName), text);
    }
}
