using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, with PlayerPrefs in memory, and plays host commands.
/// </summary>
static class Play
{
    // Starts with these int prefs saved, as a returning player would.
    public static void Start(params string[] prefs)
    {
        PlayerPrefs.Open(null);
        for (int i = 0; i + 1 < prefs.Length; i += 2) PlayerPrefs.SetInt(prefs[i], int.Parse(prefs[i + 1]));
        Program.Start();
    }

    public static void Run(params string[] prefs)
    {
        Start(prefs);
        Do("send MainMenu PlayGameClicked");
    }

    public static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(c =>
        {
            string output = Program.Execute(c);
            Assert.DoesNotContain("error:", output);
            return output;
        }));
    }

    public static GameObject Find(string name)
    {
        return Engine.Objects.First(go => go.name == name);
    }

    public static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<UILabel>(name).text;
    }

    public static bool Active(string name)
    {
        return Find(name).activeInHierarchy;
    }

    public static string[] Sounds()
    {
        return SoundsManager.Instance.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();
    }
}
