using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, with PlayerPrefs in memory, and plays host commands.
/// </summary>
static class Play
{
    public static void Start(params string[] prefs)
    {
        PlayerPrefs.Open(null);
        for (int i = 0; i + 1 < prefs.Length; i += 2) PlayerPrefs.SetInt(prefs[i], int.Parse(prefs[i + 1]));
        Program.Start();
    }

    // Runs the commands, one a line; returns what they printed.
    public static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(c =>
        {
            string output = Program.Execute(c);
            Assert.DoesNotContain("error:", output);
            return output;
        }));
    }

    public static T Get<T>(string name) where T : Component
    {
        return Engine.Objects.First(go => go.name == name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<UILabel>(name).text;
    }

    public static bool Active(string name)
    {
        return Engine.Objects.First(go => go.name == name).activeInHierarchy;
    }
}
