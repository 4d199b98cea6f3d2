using System;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as its user does, with its own empty data folder, and types commands.
/// </summary>
public static class Play
{
    /// <summary>
    /// Starts the game at SplashBoot with a fresh data folder and returns that folder. The game's
    /// static fields start over as in a new program: handlers are dropped and initial values set.
    /// </summary>
    public static string Start()
    {
        string folder = NewDataFolder();
        foreach (Type type in typeof(GameControl).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType) && !field.IsInitOnly)
                {
                    field.SetValue(null, null);
                }
            }
            if (!type.IsGenericTypeDefinition)
            {
                type.TypeInitializer?.Invoke(null, null);
            }
        }
        Host.Start();
        return folder;
    }

    /// <summary>
    /// Points the game's saved data at a new empty folder and returns it.
    /// </summary>
    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "cardgame-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        return folder;
    }

    /// <summary>
    /// Runs each command through the host and returns all they printed.
    /// </summary>
    public static string Run(params string[] commands)
    {
        StringBuilder output = new StringBuilder();
        foreach (string command in commands)
        {
            output.Append(Host.Run(command));
        }
        return output.ToString();
    }
}
