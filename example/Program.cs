// The start: registers the scenes, loads the first one and runs the engine loop on typed commands.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string scene = "Splash";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed" && i + 1 < args.Length) UnityEngine.Random.InitState(int.Parse(args[++i]));
            else if (args[i] != "--") scene = args[i];
        }
        Scenes.RegisterAll();
        Host.LoadScene(scene);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Commands.Run(line);
        }
    }
}
