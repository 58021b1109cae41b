using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using PlatformServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the example, driven by its own commands, with what it prints kept. A new run starts
/// the game's statics afresh, as a new process would, and keeps the PlayerPrefs file it is given.
/// </summary>
public class Play
{
    public readonly string prefs;
    private readonly string screen;
    private readonly StringWriter output = new StringWriter();

    public Play(string prefsFile = null, string screenSize = "1920x1080")
    {
        prefs = prefsFile ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        screen = screenSize;
        Console.SetOut(output);
        Engine.Reset();
        Analytics.events.Clear();
        Achievements.stats.Clear();
        Achievements.unlocked.Clear();
        PlayerPrefs.Open(prefs);
        foreach (Type type in typeof(GameInfo).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // Reflection runs a type initializer only once, so a call to it is emitted instead.
                DynamicMethod initializer = new DynamicMethod("Initialize", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = initializer.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                initializer.Invoke(null, null);
            }
        }
        Program.Start(prefs, screen);
    }

    /// <summary>A run on a save at this level, with this highest unlocked level and pass-all flag.</summary>
    public static Play Saved(int level, int maxLevel, int passAll = 0)
    {
        Play play = new Play();
        PlayerPrefs.SetInt("GearPlayerNowLevel", level);
        PlayerPrefs.SetInt("GearPlayerMaxActivedLevel", maxLevel);
        PlayerPrefs.SetInt("GearPlayerPassAllLevel", passAll);
        return play.Again();
    }

    public Play Again() => new Play(prefs, screen);

    /// <summary>Replaces the current level's scene with this layout (see Example/Scenes.cs).</summary>
    public Play Layout(string layout)
    {
        Engine.RegisterScene("Level_" + GameInfo.levelValue, () => Scenes.Level(layout));
        return this;
    }

    public Play Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
        return this;
    }

    public string Log => output.ToString();

    public int Count(string pattern) => Regex.Matches(Log, pattern).Count;

    public GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

    public T Get<T>(string name) => Find(name).GetComponent<T>();

    public float Angle(string name) => Find(name).transform.eulerAngles.z;
}
