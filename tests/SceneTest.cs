using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, as Unity does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine. Inspector fields that a script keeps private are set and
/// read by name, as the Inspector does.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        PauseMenu.GameIsPaused = false;
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.1f); i++)
        {
            Host.Frame(0.1f);
        }
    }

    /// <summary>
    /// A level of the given layers, rows split by '/', with the usual header.
    /// </summary>
    protected static LevelGenerator Level(string name, GameObject player, params string[] layers)
    {
        string[] rows = layers[0].Split('/');
        string text = $"{rows[0].Length:00}, {rows.Length:00}, {layers.Length:00}\n\n\n{string.Join("\n", layers).Replace('/', '\n')}\n";
        return Section.Level(name, text, player);
    }

    protected static void At(Vector3 expected, GameObject block)
    {
        Assert.True(expected == block.transform.position, $"{block} at {block.transform.position}, expected {expected}");
    }

    protected static Vector3 Spawn() => new Vector3(PlayerPrefs.GetFloat("x"), PlayerPrefs.GetFloat("y"), PlayerPrefs.GetFloat("z"));

    protected static void Set(object target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
    }

    protected static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

    static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
}
