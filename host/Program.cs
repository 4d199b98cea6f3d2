// The start of the program. The game's scripts were written for the Unity engine, which is not
// here: this host does the engine's part. It builds each scene's objects in code (Scenes.cs),
// loads the first scene, and runs frames between the commands typed on standard input.
using System;

/// <summary>
/// Reads one command a line until the end of input and prints what each command prints.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Host.Run(line));
        }
    }
}
