// The example plays the engine player's part: it opens the PlayerPrefs file, sets the screen size,
// registers the scenes, starts LoadLevel and turns each line of standard input into engine input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefsFile = "player.prefs";
        string screenSize = "1920x1080";
        // Arguments are read as flag-value pairs; an unknown flag is skipped along with its value,
        // and a lone last argument is ignored because i + 1 must still be in range.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
            {
                prefsFile = args[i + 1];
            }
            else if (args[i] == "--screen")
            {
                screenSize = args[i + 1];
            }
        }
        Start(prefsFile, screenSize);
        // The loop stops once Engine.quit is set or standard input ends, when ReadLine returns
        // null.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            Execute(line);
        }
    }

    public static void Start(string prefsFile, string screenSize)
    {
        PlayerPrefs.Open(prefsFile);
        // "1920x1080" splits into "1920" and "1080"; a size without an x has no size[1] and
        // throws, as int.Parse does on non-digits.
        string[] size = screenSize.Split('x');
        Screen.width = int.Parse(size[0]);
        Screen.height = int.Parse(size[1]);
        // Scenes must be registered before LoadScene looks up "LoadLevel" by name.
        Scenes.Register();
        Engine.LoadScene("LoadLevel");
    }

    /// <summary>One command: wait, click, slide, type, key or show.</summary>
    public static void Execute(string line)
    {
        // The split makes at most three parts, so the third keeps its spaces: "type LevelInput a
        // b" sets the text "a b".
        string[] words = line.Trim().Split(' ', 3);
        // With no live object of that name, target is null, the guarded cases below fail, and the
        // line is echoed back as unknown.
        GameObject target = words.Length > 1 ? Engine.Live().FirstOrDefault(o => o.name == words[1]) : null;
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "1.52" parse the same under any locale.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click" when target != null:
                Engine.Click(target);
                break;
            case "slide" when target != null:
                target.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                Engine.Run(Engine.frameTime);
                break;
            case "type" when target != null:
                target.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                Engine.Run(Engine.frameTime);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "show":
                foreach (GameObject o in Engine.Live())
                {
                    Text text = o.GetComponent<Text>();
                    Console.WriteLine("{0} {1} {2:F1}{3}", o.name, o.transform.position, o.transform.eulerAngles.z, text != null ? " \"" + text.text + "\"" : "");
                }
                break;
            case "":
                break;
            default:
                Console.WriteLine("? " + line);
                break;
        }
    }
}
